using System;
using System.CodeDom.Compiler;

using Foundation;
using UIKit;

namespace iOSMutliplicationTester.TableViewsAndCells
{
    [Register("SwitchUserTableCell")]
    public class SwitchUserTableCell : UITableViewCell
    {
        public event EventHandler<EventData> EditTap;
        protected User user;
        static SwitchUserTableCell() {
        }
        public void UpdateCell (User u, bool current)
        {
            user = u;
            txtUserName.Text = u.name;
            if (current) txtUserName.Text += " (current)";
        }
        public void initCell() {	
            btnEdit.TouchUpInside -= BtnEdit_TouchUpInside;
            btnEdit.TouchUpInside += BtnEdit_TouchUpInside;
        }
        void BtnEdit_TouchUpInside (object sender, EventArgs e)
        {
            EventData ed = new EventData();
            ed.User = user;
            ed.data.Add("cell", this);
            EditTap?.Invoke(this, ed);
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btnEdit { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UILabel txtUserName { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (btnEdit != null) {
                btnEdit.Dispose ();
                btnEdit = null;
            }
            if (txtUserName != null) {
                txtUserName.Dispose ();
                txtUserName = null;
            }
        }
    }
}
