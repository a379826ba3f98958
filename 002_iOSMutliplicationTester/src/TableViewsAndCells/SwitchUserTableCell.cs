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
        static SwitchUserTableCell() {
        }
        public void UpdateCell (User u, bool current)
        {
            txtUserName.Text = u.name;
        }
        public void initCell() {	
        }
        void BtnEdit_TouchUpInside (object sender, EventArgs e)
        {
            EventData ed = new EventData();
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
