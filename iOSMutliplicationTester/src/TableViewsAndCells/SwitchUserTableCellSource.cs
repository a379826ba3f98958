/*
 * Shows a table of users, one section with a single row per user, taken from the page model's
 * pageUsers array so that the section index picks the user. Each cell is dequeued by its reuse
 * identifier, set up, and marked when its user's id equals DemoSetter.User. A cell's edit tap and
 * a row selection are raised again as this source's EditTap and RowSelection events, each carrying
 * the user and a null sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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


		protected List<GenericUserItem> items = new List<GenericUserItem>();

		public SwitchUserTableCellSource(SwitchUserPageModel pageModel, SwitchUserController controller_) {
			model = pageModel;
			controller = controller_;
		}

		/// <summary>
		/// The list's items, and the users they stand for.
		/// </summary>
		public SwitchUserTableCellSource(List<GenericUserItem> items_, SwitchUserController controller_)
			: this(new SwitchUserPageModel() { pageUsers = items_.Select(item => User.GetUser(item.itemId)).ToArray() }, controller_) {
			// Only this constructor fills items, so with the other one GetItemAt finds nothing.
			items = items_;
		}

		/// <summary>
		/// The item of the user with that id.
		/// </summary>
		public GenericUserItem GetItemAt(int userID) {
			// With duplicate ids the first match wins; with no match the default is returned.
			return items.FirstOrDefault(item => item.itemId == userID);
		}

		public override nint NumberOfSections(UITableView tableView) {
			return model.pageUsers.Length;
		}

		public override nint RowsInSection(UITableView tableView, nint section) {
			return 1;
		}

		/// <summary>
		/// The user's row; the user the page marks as current is marked.
		/// </summary>
		public override UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath) {
			User user = model.pageUsers[indexPath.Section];
			var cell = (SwitchUserTableCell)tableView.DequeueReusableCell("SwitchUserTableCell");

			cell.initCell();
			// Cells are reused, so the handler is removed before it is added; otherwise one tap
			// would raise EditTap twice.
			cell.EditTap -= Cell_EditTap;
			cell.EditTap += Cell_EditTap;
			cell.UpdateCell(user, user.userID == DemoSetter.User);
			return cell;
		}

		void Cell_EditTap(object sender, EventData e) {
			User user = e.User;
			EditTap(null, new EventData(user));
		}

		public override void RowSelected(UITableView tableView, NSIndexPath indexPath) {
			User user = model.pageUsers[indexPath.Section];
			base.RowSelected(tableView, indexPath);
			RowSelection(null, new EventData(user));
		}

	}
}
