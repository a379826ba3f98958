using System;
using System.CodeDom.Compiler;
using CoreFoundation;
using Foundation;
using UIKit;
using iOSMutliplicationTester.Models.Data;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// The data page: this device's restore code, Backup, and Restore From Code, which replaces the
    /// data on this device with the backup stored under another code.
    /// </summary>
    [Register("AdvancedSettings")]
    public class AdvancedSettings : UIViewController
    {
        public event EventHandler<EventData> ReturnClick;

        public AdvancedSettings(string nibName) : base(nibName, null)
        {
        }

        protected string deviceDataID;

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            deviceDataID = AppData.database.getSetting(DBValues.DEVICE_DATA_ID);
            txtRestoreCode.Text = deviceDataID + Settings.PAGE_ADV_SETTINGS_INITIAL_MESSAGE;
            txtStatus.Text = "";

            btnBackup.TouchUpInside += BtnBackup_TouchUpInside;
            btnRestore.TouchUpInside += BtnRestore_TouchUpInside;
            btnBack.TouchUpInside += BtnBack_TouchUpInside;
        }

        /// <summary>
        /// Runs a backup step off the main thread; a failing store ends it with an alert.
        /// </summary>
        protected void inBackground(Action work)
        {
            DispatchQueue.DefaultGlobalQueue.DispatchAsync(() =>
            {
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    BeginInvokeOnMainThread(() =>
                    {
                        txtStatus.Text = "";
                        showMessage("Backup store not reachable", e.Message);
                    });
                }
            });
        }

        protected void showStatus(string text)
        {
            BeginInvokeOnMainThread(() => txtStatus.Text = text);
        }

        protected void showMessage(string title, string message)
        {
            var alert = UIAlertController.Create(title, message, UIAlertControllerStyle.Alert);
            alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
            PresentViewController(alert, true, null);
        }

        private void BtnBackup_TouchUpInside(object sender, EventArgs e)
        {
            var backup = BackupAndRestore.instance;
            EventHandler<EventData> ready = (s, args) => showStatus("Backing up...");
            EventHandler<EventData> uploaded = (s, args) => showStatus("Uploaded, verifying...");
            EventHandler<EventData> verified = (s, args) => showStatus(args.boolData ? "Backup done" : "Backup not verified");

            inBackground(() =>
            {
                backup.DataReadyToUpload += ready;
                backup.DataUploaded += uploaded;
                backup.DataUploadVerified += verified;
                try
                {
                    backup.Backup(deviceDataID);
                }
                finally
                {
                    backup.DataReadyToUpload -= ready;
                    backup.DataUploaded -= uploaded;
                    backup.DataUploadVerified -= verified;
                }
            });
        }

        private void BtnRestore_TouchUpInside(object sender, EventArgs e)
        {
            var alert = UIAlertController.Create(Settings.RESTORE_CODE_TITLE, Settings.RESTORE_CODE_DESCRIPTION, UIAlertControllerStyle.Alert);
            alert.AddTextField((textField) =>
            {
            });
            alert.AddAction(UIAlertAction.Create("Cancel", UIAlertActionStyle.Cancel, null));
            alert.AddAction(UIAlertAction.Create("Restore", UIAlertActionStyle.Default, (action) =>
            {
                // Crockford's codes are read without regard to case.
                string code = (alert.TextFields[0].Text ?? "").Trim().ToUpperInvariant();
                showStatus("Checking the code...");
                inBackground(() =>
                {
                    EventHandler<EventData> verified = (s, args) => restoreVerified(args.boolData, code);
                    BackupAndRestore.instance.CodeVerified += verified;
                    try
                    {
                        BackupAndRestore.instance.VerifyRestoreCode(code);
                    }
                    finally
                    {
                        BackupAndRestore.instance.CodeVerified -= verified;
                    }
                });
            }));
            PresentViewController(alert, true, null);
        }

        /// <summary>
        /// A known code is downloaded, then replaces the data once the user confirms.
        /// </summary>
        protected void restoreVerified(bool known, string code)
        {
            if (!known)
            {
                BeginInvokeOnMainThread(() =>
                {
                    txtStatus.Text = "";
                    showMessage(Settings.RESTORE_CODE_TITLE, "No backup is stored under " + code + ".");
                });
                return;
            }

            BackupAndRestore.instance.Restore(code);
            BeginInvokeOnMainThread(() =>
            {
                txtStatus.Text = "Backup found";
                var confirm = UIAlertController.Create(Settings.REPLACE_DATA_TITLE, Settings.REPLACE_DATA_DESCRIPTION, UIAlertControllerStyle.Alert);
                confirm.AddAction(UIAlertAction.Create("No", UIAlertActionStyle.Cancel, null));
                confirm.AddAction(UIAlertAction.Create("Replace", UIAlertActionStyle.Destructive, (action) =>
                {
                    BackupAndRestore.instance.Replace(deviceDataID);
                    txtStatus.Text = "Data restored for " + AppSettings.individualInstance.userName;
                }));
                PresentViewController(confirm, true, null);
            });
        }

        private void BtnBack_TouchUpInside(object sender, EventArgs e)
        {
            ReturnClick?.Invoke(this, new EventData());
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtRestoreCode { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtStatus { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnBackup { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnRestore { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnBack { get; set; }
    }
}
