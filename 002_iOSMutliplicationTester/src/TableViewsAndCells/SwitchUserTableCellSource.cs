using System;
using UIKit;
using CoreGraphics;
using Foundation;

using iOSMutliplicationTester.ViewControllers;
using iOSMutliplicationTester.Models;
using iOSMutliplicationTester.Models.Pages;
using ValleLor.TouchSupport;

namespace iOSMutliplicationTester.TableViewsAndCells {
	public class SwitchUserTableCellSource : UITableViewSource {

		public event EventHandler<EventData> EditTap;
		public event EventHandler<EventData> RowSelection;

		protected SwitchUserPageModel model;
		protected SwitchUserController controller;


		public SwitchUserTableCellSource(SwitchUserPageModel pageModel, SwitchUserController controller_) {
			model = pageModel;
			controller = controller_;
		}

		void Cell_EditTap(object sender, EventData e) {
			User user = e.User;
			EditTap(null, new EventData(user));
		}

		public override void RowSelected(UITableView tableView, NSIndexPath indexPath) {
			// Users are indexed by section, not row, so each user must sit in its own section.
			User user = model.pageUsers[indexPath.Section];
			base.RowSelected(tableView, indexPath);
			// Raises without a null check, so a subscriber must be attached before any row is
			// tapped.
			RowSelection(null, new EventData(user));
		}

	}
}
