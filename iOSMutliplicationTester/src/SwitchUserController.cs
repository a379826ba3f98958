/*
 * Runs the user-switching page: resetTable builds a table item for every user from User.GetUsers
 * and preselects the one whose id equals DemoSetter.User, and row taps keep the chosen id in
 * selectedUserID. Adding and renaming go through alert dialogs with one text field; refuseName
 * checks the name with the database first, and on success the table is rebuilt. Switch writes
 * selectedUserID to DemoSetter.User and raises ReturnClick for the menu page with that id, while
 * Cancel raises it with boolData false and changes nothing.
 */
using Foundation;
using System;
using System.Collections.Generic;
using UIKit;

namespace iOSMutliplicationTester
{
    public partial class SwitchUserController : UIViewController
    {
        /// <summary>
        /// Raised only by the switch and cancel handlers; with no subscriber nothing is raised.
        /// </summary>
        private EventHandler<EventData> _returnClickedHandler;
        public event EventHandler<EventData> ReturnClick
        {
            add { _returnClickedHandler += value; }
            remove { _returnClickedHandler -= value; }
        }

        /// <summary>
        /// Replaced on each resetTable call.
        /// </summary>
        protected TableViewsAndCells.SwitchUserTableCellSource TableViewSource;

        /// <summary>
        /// 0 when DemoSetter.User matched no listed user at the last reset; otherwise the chosen
        /// user's id.
        /// </summary>
        protected int selectedUserID;

        private Models.Pages.SwitchUserPageModel _model;
        public Models.Pages.SwitchUserPageModel model
        {
            set
            {
                _model = value;
            }
        }


        public SwitchUserController(IntPtr handle) : base(handle)
        {
        }

        public SwitchUserController(string nibName) : base(nibName, null)
        {
        }

        protected bool freeviewVersion;

        /// <summary>
        /// Shows why a name is refused; true when it is.
        /// </summary>
        protected bool refuseName(string name, int userID)
        {
            // A null answer accepts the name; any other string is the message shown. AddUserName
            // passes 0 as userID and updateUserName passes the id of the user being renamed.
            string refusal = AppData.database.checkUserName(name, userID);
            if (refusal == null)
            {
                return false;
            }

            UIAlertController alert = UIAlertController.Create(null, refusal, UIAlertControllerStyle.Alert);
            alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
            PresentViewController(alert, true, null);
            return true;
        }

        /// <summary>
        /// Both orientations set the same heading; only the bar image differs.
        /// </summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            // Needs to be done here because iOS doesn't return the view bounds.

            // iOS doesn't return the view bounds properly. It still thinks its portrait.
            if (UIDevice.CurrentDevice.Orientation.IsLandscape())
            {
                Menu.UpdateBackground(R.GetImage("TopBar_1024x121_base_landscape.png"));
                MenuText.Text = R.Text_SwitchUser_Heading;
            }
            else
            {
                Menu.UpdateBackground(R.GetImage("TopBar_768x121_base_portrait.png"));
                MenuText.Text = R.Text_SwitchUser_Heading;
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            freeviewVersion = !App.isPaidVersion();

            // Subscribed once here; resetTable, called after every add and rename, subscribes only
            // to its new table source.
            btnAddUser.TouchUpInside += BtnAddUser_TouchUpInside;
            btnSwitch.TouchUpInside += BtnSwitch_TouchUpInside;
            btnCancel.TouchUpInside += BtnCancel_TouchUpInside;

            resetTable();
        }

        protected void resetTable()
        {
            int variantValue = 0;

            var items = new List<GenericUserItem>();

            // Every item gets itemDescription 1 when DemoSetter.Variant is 0, and 0 for any other
            // variant.
            if (DemoSetter.Variant == 0)
            {
                variantValue = 1;
            }
            User[] data = User.GetUsers();
            foreach (var user in data)
            {
                // One item per user in GetUsers order; itemId carries the userID and every row can
                // be edited.
                items.Add(new GenericUserItem { itemTitle = user.userName, itemDescription = variantValue, itemId = user.userID, canEdit = true });
            }

            selectedUserID = 0;
            // Preselects DemoSetter.User only if it is in the list; after
            // SettingsController.render sets it to 1, user 1 is chosen when present.
            foreach (var user in items)
            {
                if (user.itemId == DemoSetter.User)
                {
                    selectedUserID = user.itemId;
                    break;
                }
            }

            // A new source each time, so EditTap and RowSelection are subscribed on it afresh.
            TableViewSource = new TableViewsAndCells.SwitchUserTableCellSource(items, this);
            SwitchUserTableView.Source = TableViewSource;
            TableViewSource.EditTap += TableViewSource_EditTap;
            TableViewSource.RowSelection += TableViewSource_RowSelection;
        }

        private void TableViewSource_EditTap(object sender, EventData e)
        {
            // e.index is used as the user's id and e.stringData as the current name.
            editUser(e.index, e.stringData);
        }

        protected void editUser(int id, string name)
        {
            UIAlertController textInputAlertController = UIAlertController.Create(null, "Enter a new name for " + name + ":", UIAlertControllerStyle.Alert);

            textInputAlertController.AddTextField((textField) =>
                                                {
                                                });

            UIAlertAction CancelAction = UIAlertAction.Create("Cancel", UIAlertActionStyle.Cancel,
                                                            (alertAction) =>
                                                            {
                                                            }
                                                        );

            UIAlertAction RenameAction = UIAlertAction.Create("Rename", UIAlertActionStyle.Default,
                                                    (alertAction) =>
                                                    {
                                                        // Dismisses the alert, then passes the text from the
                                                        // only field added to updateUserName, which checks
                                                        // it.
                                                        textInputAlertController.DismissViewController(true, null);
                                                        updateUserName(id, name, textInputAlertController.TextFields[0].Text);
                                                    }
                                                    );


            textInputAlertController.AddAction(CancelAction);
            textInputAlertController.AddAction(RenameAction);


            PresentViewController(textInputAlertController, true, null);
        }

        protected void AddUserName(string newName)
        {
            // The check runs with userID 0; a refused name shows the alert and adds nothing.
            if (refuseName(newName, 0))
            {
                return;
            }

            User.NewEntry(newName);

            resetTable();

            // Scrolls to the last row of the rebuilt table so the end of the list is visible.
            nint last = SwitchUserTableView.NumberOfRowsInSection(0) - 1;

            NSIndexPath myIndexPath = NSIndexPath.FromRowSection(last, 0);
            SwitchUserTableView.ScrollToRow(myIndexPath, UITableViewScrollPosition.Bottom, true);
        }

        protected void updateUserName(int id, string oldName, string newName)
        {
            if (refuseName(newName, id))
            {
                return;
            }

            // Fetches the stored user, changes the name and writes it with SaveEntry, which passes
            // id and name to renameUser; the table is then rebuilt.
            User user = User.GetUser(id);

            user.userName = newName;

            User.SaveEntry(user);

            resetTable();
        }

        private void BtnAddUser_TouchUpInside(object sender, EventArgs e)
        {
            UIAlertController textInputAlertController =
                UIAlertController.Create(null, "Enter the name of the new user:", UIAlertControllerStyle.Alert);

            textInputAlertController.AddTextField((textField) =>
                                        {
                                        });


            UIAlertAction CancelAction = UIAlertAction.Create("Cancel", UIAlertActionStyle.Cancel,
                                                            (alertAction) =>
                                                            {
                                                            }
                                                        );

            UIAlertAction DefaultAction = UIAlertAction.Create("Add", UIAlertActionStyle.Default,
                                                            (alertAction) =>
                                                            {
                                                                // Add passes the typed text on; AddUserName checks
                                                                // it before anything is stored.
                                                                AddUserName(textInputAlertController.TextFields[0].Text);
                                                            }
                                                        );

            textInputAlertController.AddAction(CancelAction);
            textInputAlertController.AddAction(DefaultAction);


            PresentViewController(textInputAlertController, true, null);
        }

        private void TableViewSource_RowSelection(object sender, EventData e)
        {
            // e.index is the chosen row's userID, which finds the row's item.
            var item = TableViewSource.GetItemAt(e.index);
            selectedUserID = item.itemId;
        }

        private void BtnSwitch_TouchUpInside(object sender, EventArgs e)
        {
            // Save
            DemoSetter.User = selectedUserID;
            // The selected id is passed to GetItemAt as in row selection, and the DemoSetter.User
            // value set just above is what the next resetTable preselects.
            Menu.LeftButtonData = TableViewSource.GetItemAt(selectedUserID);


            if (_returnClickedHandler != null)
            {
                // intData carries the new user's id to the handler.
                _returnClickedHandler(sender, new EventData() { PageNo = R.Page_Menu, intData = selectedUserID });
            }
        }

        private void BtnCancel_TouchUpInside(object sender, EventArgs e)
        {
            if (_returnClickedHandler != null)
            {
                // DemoSetter.User is left unchanged.
                _returnClickedHandler(sender, new EventData() { PageNo = R.Page_Menu, boolData = false });
            }
        }
    }
}
