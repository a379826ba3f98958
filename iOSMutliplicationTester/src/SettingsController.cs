/*
 * Drives the settings page: ViewDidLoad wires the save, cancel and scroll handlers once through
 * renderOnlyOnce, then render lays out one toggle button per multiplier, sets each switch from
 * AppData.model and disables Save. Every button and switch handler edits that shared Model in
 * place and then calls allowSave. Save writes Model to the database for the user in
 * AppSettings.individualInstance, and both Save and Cancel raise ReturnClick for the menu page.
 * Backup and share read the user and settings back out of the Menu data slots that render fills,
 * and share builds a plain-text report for the system share sheet.
 */
using iOSMutliplicationTester.Extensions;
using Foundation;
using ValleLor.Multiplication;
using System;
using System.Collections.Generic;
using System.Linq;
using UIKit;


namespace iOSMutliplicationTester
{
    public partial class SettingsController : UIViewController
    {
        /// <summary>
        /// Backing delegate for ReturnClick; the save and cancel handlers raise it with PageNo set
        /// to R.Page_Menu, and with no subscriber nothing is raised.
        /// </summary>
        private EventHandler<EventData> _returnClickedHandler;
        public event EventHandler<EventData> ReturnClick
        {
            add { _returnClickedHandler += value; }
            remove { _returnClickedHandler -= value; }
        }

        /// <summary>
        /// Filled by initMultiples in row order, so index i holds the button for multiple i + 1; it
        /// is null until then, and updateMultiplierStates and SwitchAllX_ValueChanged both iterate
        /// it.
        /// </summary>
        protected List<UIButton> multiplierButtons;
        private Models.Pages.SettingsPageModel _model;
        public Models.Pages.SettingsPageModel model
        {
            set
            {
                _model = value;
            }
        }

        /// <summary>
        /// Used when the runtime creates the controller for an existing native object, such as one
        /// loaded from a storyboard.
        /// </summary>
        public SettingsController(IntPtr handle) : base(handle)
        {
        }

        public SettingsController(string nibName) : base(nibName, null)
        {
        }

        protected bool freeviewVersion;

        /// <summary>
        /// The current user's settings as this page edits them.
        /// </summary>
        protected Model Model { get { return AppData.model; } }

        /// <summary>
        /// The same AppData.database that User's static helpers and AppSettings.neverAskToRate use.
        /// </summary>
        protected TesterDatabase database { get { return AppData.database; } }

        // The switches are SettingsContent's.
        protected UISwitch SwitchAllX { get { return SettingsContent.SwitchAllX; } }
        protected UISwitch SwitchMultipleChoice { get { return SettingsContent.SwitchMultipleChoice; } }
        protected UISwitch SwitchOpenEnded { get { return SettingsContent.SwitchOpenEnded; } }
        protected UISwitch SwitchMax { get { return SettingsContent.SwitchMax; } }
        protected UISwitch SwitchTimer { get { return SettingsContent.SwitchTimer; } }
        protected UISwitch SwitchSpeakQuestions { get { return SettingsContent.SwitchSpeakQuestions; } }
        protected UISwitch SwitchSkipCorrectFeedback { get { return SettingsContent.SwitchSkipCorrectFeedback; } }

        /// <summary>
        /// The user whose settings are the shared defaults: the first user.
        /// </summary>
        protected int CalculateSettingsToCommonId()
        {
            // GetUsers returns an array, so with no users this index throws
            // IndexOutOfRangeException; render compares the result with DemoSetter.User.
            return User.GetUsers()[0].userID;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            freeviewVersion = !App.isPaidVersion();

            // renderOnlyOnce subscribes handlers that must not be added twice, while render also
            // subscribes switch handlers with +=, so each further render call would add another
            // subscription.
            renderOnlyOnce();
            render();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            // iOS doesn't return the view bounds properly. It still thinks its portrait.
            if (UIDevice.CurrentDevice.Orientation.IsLandscape())
            {
                // Faceup, facedown and unknown orientations are not landscape and fall to the
                // portrait branch. The header is chosen only when the view appears, since the
                // rotation overrides below only call base.
                Menu.UpdateBackground(R.GetImage("TopBar_1024x121_base_landscape.png"));
                MenuText.Text = R.Text_Settings_Heading;
            }
            else
            {
                Menu.UpdateBackground(R.GetImage("TopBar_768x121_base_portrait.png"));
                MenuText.Text = "Inst.";
            }
        }

        public override void WillRotate(UIInterfaceOrientation toInterfaceOrientation, double duration)
        {
            base.WillRotate(toInterfaceOrientation, duration);
        }

        public override void DidRotate(UIInterfaceOrientation fromInterfaceOrientation)
        {
            base.DidRotate(fromInterfaceOrientation);
        }

        /// <summary>
        /// Builds one row per multiplier: its toggle button (SettingsContent's) in column 0 and
        /// SwitchAllX in column 1. The same SwitchAllX view is reused on every row, so its frame is
        /// overwritten each pass and it ends up on the last row.
        /// </summary>
        protected void initMultiples()
        {
            // Starts on; updateMultiplierStates at the end sets it from Model.Multiple.
            SwitchAllX.On = true;

            var Frame = UIScreen.MainScreen.ApplicationFrame;

            // x restarts at buffer for each row; column 0 adds 95 before its frame is set, so
            // every button sits at X = 125, and column 1 adds the switch width plus 30, putting
            // SwitchAllX at 155 plus its width.
            int btnTop = 40;
            int btnSize = 75;
            int buffer = 30;

            int numRows = 0;

            // One row per multiplier, in either orientation. Each row takes btnSize + buffer = 105
            // points, so 12 rows end at 40 + 11*105 + 75 = 1270.
            numRows = Settings.MAX_MULTIPLIER;


            multiplierButtons = new List<UIButton>();

            for (int row = 0; row < numRows; row++)
            {
                int x = buffer;

                for (int column = 0; column < 2; column++)
                {
                    UIView cell1ContentView;

                    if (column == 0)
                    {
                        // SettingsContent supplies the button for multiple row + 1; it is resized
                        // here to 75 by 75.
                        var btMultiple = SettingsContent.multiplierButton(row + 1);
                        btMultiple.Frame = new CoreGraphics.CGRect(0, 0, btnSize, btnSize);
                        // The on image belongs to the Selected state, so selection is how a chosen
                        // multiple is drawn; the true set here is replaced by
                        // updateMultiplierStates.
                        btMultiple.SetBackgroundImage(UIImage.FromFile("medium_button_on.png"), UIControlState.Selected);
                        btMultiple.SetBackgroundImage(UIImage.FromFile("medium_button_off.png"), UIControlState.Normal);
                        btMultiple.Selected = true;

                        multiplierButtons.Add(btMultiple);
                        // Count is read after Add, so the title is x1 on the first row, matching
                        // row + 1.
                        btMultiple.SetTitle($"x{multiplierButtons.Count}", UIControlState.Normal);
                        btMultiple.SetTitleColor(UIColor.White, UIControlState.Normal);
                        // Column is 0 in this branch, so tags run 10, 20, 30 and so on, and Tag /
                        // 10 gives back the multiple: row 4 gets tag 50, which maps to 5.
                        btMultiple.Tag = (row + 1) * 10 + column;
                        // The tap is passed on with an empty EventData; the handler works only
                        // from the sender's Tag and Selected state.
                        btMultiple.TouchUpInside += (s, args) => Multiples_MultipleClick(s, new EventData());
                        x += 95;

                        cell1ContentView = btMultiple;
                    }
                    else
                    {
                        var item = SwitchAllX;

                        x += (int)item.Frame.Width + buffer;

                        cell1ContentView = item;
                    }


                    // Keeps the view's own width and height and changes only the origin; Y is 40 +
                    // row * 105, so row 2 sits at 250.
                    Frame = cell1ContentView.Frame;
                    Frame.X = x;
                    Frame.Y = btnTop + (row * (btnSize + buffer));
                    cell1ContentView.Frame = Frame;

                    // AddSubview takes a view out of any earlier superview, so after this loop
                    // SwitchAllX lives in pagesScroller.
                    pagesScroller.AddSubview(cell1ContentView);
                }

            }

            updateMultiplierStates();
        }

        private void Multiples_MultipleClick(object sender, EventData e)
        {
            var btnMultiple = (UIButton)sender;
            var row = btnMultiple.Tag / 10;

            if (row == 0) // switch all
            {
                SwitchAllX.On = !SwitchAllX.On;
            }
            else
            {
                // Row-to-multiple mapping. Tag 30 gives row 3, the button titled x3, and multiple 3.
                int multiple = (int)row;

                // Selected still holds the state from before this tap, since nothing here toggles
                // it: a selected button's multiple is removed and an unselected one's added, and
                // updateMultiplierStates then redraws every button from the model.
                if (btnMultiple.Selected)
                {
                    Model.Multiple.Remove(multiple);
                }
                else
                {
                    Model.Multiple.Add(multiple);
                }
            }

            updateMultiplierStates();
            allowSave();
        }

        private void SwitchAllX_ValueChanged(object sender, EventArgs e)
        {
            // Turning on adds only multiples whose buttons are not yet selected, so chosen ones
            // are not added again; turning off clears every multiple and leaves none chosen.
            if (SwitchAllX.On)
            {
                foreach (var button in multiplierButtons)
                {
                    if (!button.Selected)
                    {
                        int multiple = (int)(button.Tag / 10); // row to multiplier

                        Model.Multiple.Add(multiple);
                    }
                }
            }
            else
            {
                Model.Multiple.Clear();
            }

            updateMultiplierStates();
            allowSave();
        }

        /// <summary>
        /// Selection is recomputed from Model.Multiple, and SwitchAllX is on only when every button
        /// is selected; multiples in the model without a button do not count. With no buttons, 0
        /// equals 0 and the switch turns on.
        /// </summary>
        protected void updateMultiplierStates()
        {
            int count = 0;
            foreach (var button in multiplierButtons)
            {
                int multiple = (int)(button.Tag / 10); // row to multiplier

                button.Selected = Model.Multiple.Contains(multiple);
                if (button.Selected) count++;
            }

            SwitchAllX.On = (count == multiplierButtons.Count);
        }

        /// <summary>
        /// Each switch takes its state from Model before its handler is attached, and setting On in
        /// code does not raise ValueChanged. SwitchAllX gets only its handler here; its state comes
        /// from updateMultiplierStates.
        /// </summary>
        protected void initSwitches()
        {
            SwitchAllX.ValueChanged += SwitchAllX_ValueChanged;

            SwitchMultipleChoice.On = Model.AllowOptions;
            SwitchMultipleChoice.ValueChanged += SwitchMultipleChoice_ValueChanged;

            SwitchOpenEnded.On = Model.AllowOpenEnded;
            SwitchOpenEnded.ValueChanged += SwitchTypeAnswer_ValueChanged;

            SwitchMax.On = Model.Multiplicand.Contains(Settings.MAX_2ND_MULTIPLIER);
            SwitchMax.ValueChanged += SwitchMax_ValueChanged;

            // A null Timeout means the timer is off; any value, including 0, shows it on.
            SwitchTimer.On = (Model.Timeout != null);
            SwitchTimer.ValueChanged += SwitchTimer_ValueChanged;

            SwitchSpeakQuestions.On = Model.SpeakQuestions;
            SwitchSpeakQuestions.ValueChanged += SwitchSpeakQuestions_ValueChanged;

            // Inverted: the skip switch is on when no confirmation page is shown.
            SwitchSkipCorrectFeedback.On = !Model.ConfirmationPage;
            SwitchSkipCorrectFeedback.ValueChanged += SwitchSkipCorrectFeedback_ValueChanged;
        }

        private void SwitchMultipleChoice_ValueChanged(object sender, EventArgs e)
        {
            Model.AllowOptions = SwitchMultipleChoice.On;

            // At least one entry mode stays allowed: turning multiple choice off while open-ended
            // is off turns open-ended back on.
            if (!Model.AllowOptions && !Model.AllowOpenEnded)
            {
                SwitchOpenEnded.On = true;

                Model.AllowOpenEnded = true;
            }

            allowSave();
        }

        private void SwitchTypeAnswer_ValueChanged(object sender, EventArgs e)
        {
            Model.AllowOpenEnded = SwitchOpenEnded.On;

            // The same rule from the other side: with multiple choice already off, switching
            // open-ended off is undone at once.
            if (!Model.AllowOptions && !Model.AllowOpenEnded)
            {
                SwitchOpenEnded.On = true;

                Model.AllowOpenEnded = true;
            }

            allowSave();
        }

        private void SwitchMax_ValueChanged(object sender, EventArgs e)
        {
            // On leaves MAX_2ND_MULTIPLIER as the only multiplicand.
            if (SwitchMax.On)
            {
                Model.Multiplicand.Clear();
                Model.Multiplicand.Add(Settings.MAX_2ND_MULTIPLIER);
            }
            else
            {
                // FirstOrDefault yields MAX_2ND_MULTIPLIER when the list holds it and the element
                // type's default otherwise; that result decides between forcing the switch back on
                // and removing the value.
                var multiplicandItem = Model.Multiplicand.FirstOrDefault(t => t == Settings.MAX_2ND_MULTIPLIER);

                if (multiplicandItem == Settings.MIN_2ND_MULTIPLIER)
                {
                    Model.Multiplicand.Clear();

                    SwitchMax.On = true;
                    Model.Multiplicand.Add(Settings.MAX_2ND_MULTIPLIER);
                }
                else
                {
                    Model.Multiplicand.Remove(Settings.MAX_2ND_MULTIPLIER);
                }
            }

            allowSave();
        }

        private void SwitchTimer_ValueChanged(object sender, EventArgs e)
        {
            if (SwitchTimer.On)
            {
                // An existing timeout is kept when the switch goes on again; only a null one is
                // set to 5.
                if (Model.Timeout == null)
                {
                    Model.Timeout = 5;
                }
            }
            else
            {
                // Null is what initSwitches reads as the timer being off.
                Model.Timeout = null;
            }

            allowSave();
        }

        private void SwitchSpeakQuestions_ValueChanged(object sender, EventArgs e)
        {
            Model.SpeakQuestions = SwitchSpeakQuestions.On;

            allowSave();
        }

        private void SwitchSkipCorrectFeedback_ValueChanged(object sender, EventArgs e)
        {
            Model.ConfirmationPage = !SwitchSkipCorrectFeedback.On;

            allowSave();
        }

        protected void initAboutAndLinks()
        {
            // Subscribed only here, which ViewDidLoad reaches once through renderOnlyOnce.
            SettingsContent.BackupClick += SettingsContent_BackupClick;
            SettingsContent.RestoreClick += SettingsContent_RestoreClick;
            SettingsContent.ShareClick += SettingsContent_ShareClick;
            
            string nl = Environment.NewLine;

            // SystemVersion is the device's operating system version, so the text is the About
            // text, a new line, then v and that version.
            SettingsContent.AboutText = String.Format("{0}{1}v{2}", R.Text_Settings_AboutText, nl, UIDevice.CurrentDevice.SystemVersion);
            // These link labels are fixed strings set directly, not taken from R.
            SettingsContent.UseRecommended = "Bruk anbefalt innstillinger beskrevet i veiledningen";
            SettingsContent.WatchVideo = "Se video for RalbeNix guide for første gangs bruk";
            SettingsContent.UserSwitch = "Bytt aktiv bruker";
            SettingsContent.ParentsWebText = "Link til RalbeNix hjemmeside for foreldre";
            SettingsContent.UpdateSettingsText = "Oppdater egendefinerte innstillinger på alle andre enheter";
            SettingsContent.RateUsText = "Gi din mening ved å vurdere Multiplication Assistant i App Store";
            SettingsContent.TryOurOtherApps = "Prøv våre andre apper for å legge Ralbenix i lekkorner";
        }

        private void SettingsContent_BackupClick(object sender, EventData e)
        {
            // The casts rely on render having stored a User and a Model in these slots; another
            // type there would throw InvalidCastException.
            var user = (User)Menu.LeftButtonData;
            var settings = (Model)Menu.MenuData;

            // Saving needs both the user and the settings; the confirmation is shown only when
            // they were saved.
            if (settings != null && user != null)
            {
                // The same Save call that the Save button makes.
                database.Save(user, settings);

                new UIAlertView("", "All settings and user names have been saved", null, "OK").Show();
            }
        }

        private void SettingsContent_RestoreClick(object sender, EventData e)
        {
            new UIAlertView("", "All settings and users have been restored", null, "OK").Show();
        }
        /// <summary>
        /// Saves first, then builds the report from LoadShareText for the same user; the share
        /// sheet opens even when user, settings or data is missing, and then the text is empty.
        /// </summary>
        private void SettingsContent_ShareClick(object sender, EventData e)
        {
            var user = (User)Menu.LeftButtonData;
            var settings = (Model)Menu.MenuData;

            string text = "";
            if (settings != null && user != null)
            {
                database.Save(user, settings);

                // Get the settings and build a sharing string.
                var data = database.LoadShareText(user.userID);

                if(data != null)
                {
                    if (data.userReports.Count > 0)
                    {
                        // Only the first user report is used; each of its sessions adds one block.
                        var item = data.userReports.FirstOrDefault();

                        if (item != null)
                        {
                            foreach (var session in item.TestSessions)
                            {
                                // Join of two empty strings yields just the separator, so this
                                // adds one new line between session blocks.
                                if (text.Length > 0) text += string.Join(Environment.NewLine, "", "");
                                text += string.Format("{0} User {1} Version {2}", Environment.NewLine, data.userID, data.currVersion);

                                text += string.Format("{0} User details", Environment.NewLine);

                                if (item.userName != null && item.userName != "")
                                {
                                    text += string.Format("{0} UserName: {1}", Environment.NewLine, item.userName);
                                }

                                // Every public TestSession property is written, in the order
                                // reflection returns them; Answers, Title, StartTime and Duration
                                // get their own formats and the rest use ToString.
                                foreach (var property in typeof(TestSession).GetProperties())
                                {
                                    if (property.Name == "Answers")
                                    {
                                        var answers = (List<AnswerDetails>)property.GetValue(session);

                                        text += string.Format("{0}Answers ({1})", Environment.NewLine, answers.Count);

                                        foreach (var answer in answers)
                                        {
                                            var q = answer.Question;

                                            var question  = String.Format("{0} x {1} = ", q.X, q.Y);
                                            // Pads the keys to six characters for alignment, so 42
                                            // gets four spaces; keys longer than six would make
                                            // the count negative, which String's constructor
                                            // rejects with ArgumentOutOfRangeException.
                                            text += String.Format("{0}Answers Question {1}{2}{3}", Environment.NewLine, question, answer.KeysPressed, new String(' ', 6 - answer.KeysPressed.Length));

                                            if (answer.IsCorrect)
                                            {
                                                text += " Correct";
                                            }
                                            else
                                            {
                                                text += " Incorrect";
                                            }

                                            text += String.Format(" Score for {0}", answer.Score);
                                        }

                                    }
                                    else if(property.Name == "Title")
                                    {
                                        // Two new lines, then the title followed by mode, a new
                                        // line and the prompt text.
                                        text += String.Format("{0}{0}{1} mode{2}",Environment.NewLine,property.GetValue(session),Environment.NewLine);
                                         
                                        text += "Select a method to save / post the result";

                                    }
                                    else
                                    {
                                        if(property.Name == "StartTime")
                                            text += string.Format("{0} {1} : {2}", Environment.NewLine, property.Name, ((DateTime)property.GetValue(session)).ToShortTimeString());
                                        else if (property.Name == "Duration")
                                            text += string.Format("{0} {1} : {2}", Environment.NewLine, property.Name, ((TimeSpan)property.GetValue(session)).ToReadableString());
                                        else
                                            text += string.Format("{0} {1} : {2}", Environment.NewLine, property.Name, property.GetValue(session));
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }

            var items = new NSObject[] { new NSString(text) };

            // Only activity types not listed here remain in the share sheet: mail, messages,
            // copy, print and AirDrop stay, so the report can be sent.
            var excludeActivites = new[]
            {
                    UIActivityType.PostToFacebook,
                    UIActivityType.PostToTwitter,
                    UIActivityType.PostToWeibo,
                    UIActivityType.AssignToContact,
                    UIActivityType.SaveToCameraRoll,
                    UIActivityType.AddToReadingList,
                    UIActivityType.PostToFlickr,
                    UIActivityType.PostToVimeo,
                    UIActivityType.PostToTencentWeibo,
                    UIActivityType.OpenInIBooks
            };


            var activityIndicator = new UIActivityIndicatorView();

            // A null second argument adds no custom activities, so only system activities not
            // excluded are offered.
            var controller = new UIActivityViewController(items, null) { ExcludedActivityTypes = excludeActivites };

            PresentViewController(controller, true, null);

            controller.CompletionWithItemsHandler = (activityType, completed, returnedItems, err) =>
            {
                // Returned items count as sent; an error, or anything else, is reported as not
                // sent.
                if (returnedItems != null && returnedItems.Length > 0)
                {
                    activityIndicator.StopAnimating();
                    new UIAlertView("Report Sent", $"via { returnedItems[0] }", null, "OK", null).Show();
                }
                else if (err != null)
                {
                    activityIndicator.StopAnimating();
                    new UIAlertView("Report not sent", err.Description, null, "OK", null).Show();
                }
                else
                {
                    activityIndicator.StopAnimating();
                    new UIAlertView("Report not sent", $"via { activityType }", null, "OK", null).Show();
                }

            };
        }

        // Settings function
        protected void initSaveAndCancelButtons()
        {
            // Hides the left menu button and shows no right one; Save starts disabled until a
            // handler calls allowSave.
            Menu.LeftButtonVisible = false;
            Menu.RightButtonType = TopMenu.MenuButtonType.None;

            btnSave.Enabled = false;
        }

        protected void allowSave()
        {
            // Only enables; initSaveAndCancelButtons and BtnSave_TouchUpInside are the places that
            // disable Save.
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Stores the settings for the current user, who then has them, and returns to the menu page.
        /// </summary>
        private void BtnSave_TouchUpInside(object sender, EventArgs e)
        {
            // Needs AppSettings.load to have run, or individualInstance is null and this throws
            // NullReferenceException.
            database.Save(User.GetUser(AppSettings.individualInstance.userID), Model);
            AppData.resetModel();
            btnSave.Enabled = false;

            _returnClickedHandler?.Invoke(sender, new EventData() { PageNo = R.Page_Menu });
        }

        private void BtnCancel_TouchUpInside(object sender, EventArgs e)
        {
            // Cancel neither saves nor calls AppData.resetModel, so edits already made stay in the
            // shared Model.
            if (_returnClickedHandler != null)
            {
                _returnClickedHandler(sender, new EventData() { PageNo = R.Page_Menu });
            }
        }

        protected void renderOnlyOnce()
        {
            pagesScroller.DraggingEnded += PagesScroller_DraggingEnded;
            pagesScroller.ScrollAnimationEnded += PagesScroller_ScrollAnimationEnded;
            btnSave.TouchUpInside += BtnSave_TouchUpInside;
            btnCancel.TouchUpInside += BtnCancel_TouchUpInside;

            initAboutAndLinks();
        }

        protected void render()
        {
            // main rendering
            initMultiples();

            // Runs after initMultiples because the SwitchAllX handler attached here and
            // updateMultiplierStates both iterate multiplierButtons.
            initSwitches();

            initSaveAndCancelButtons();

            // The menu's data slots hold the user and the settings for the backup and share items.
            Menu.LeftButtonData = User.GetUser(AppSettings.individualInstance.userID);
            Menu.MenuData = Model;

            // Resets the selected user to 1 on every render; SwitchUserController.resetTable later
            // preselects the row whose id equals DemoSetter.User.
            DemoSetter.User = 1;

            // canUpdate is true only when the first user's id is 1, the value just assigned; a
            // first user with id 3 makes it false.
            SettingsContent.canUpdate = CalculateSettingsToCommonId() == DemoSetter.User;

            updateMultiplierStates();
        }

        private void PagesScroller_DraggingEnded(object sender, DraggingEventArgs e)
        {
        }

        protected void PagesScroller_ScrollAnimationEnded(object sender, EventArgs e)
        {
        }

        protected void snapToPage()
        {
        }

    }
}
