using Foundation;
using System.CodeDom.Compiler;

namespace iOSMutliplicationTester
{
    [Register ("SwitchUserController")]
    partial class SwitchUserController
    {
        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIButton btnAddUser { get; set; }

        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIButton btnCancel { get; set; }

        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIButton btnSwitch { get; set; }

        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UITableView SwitchUserTableView { get; set; }

        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        TopMenu Menu { get; set; }

        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel MenuText { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (btnAddUser != null) {
                btnAddUser.Dispose ();
                btnAddUser = null;
            }

            if (btnCancel != null) {
                btnCancel.Dispose ();
                btnCancel = null;
            }

            if (btnSwitch != null) {
                btnSwitch.Dispose ();
                btnSwitch = null;
            }

            if (SwitchUserTableView != null) {
                SwitchUserTableView.Dispose ();
                SwitchUserTableView = null;
            }
        }
    }
}
