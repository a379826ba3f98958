// Stand-in for Xamarin.iOS UIKit (table views): written from the app's calls; not the real framework.
// The device's screen print asks the Source for sections, rows and cells every time it prints a table.
using System;
using CoreGraphics;
using Foundation;

namespace UIKit
{
    public enum UITableViewScrollPosition { None, Top, Middle, Bottom }
    public enum UITableViewCellStyle { Default, Subtitle }

    public class UITableView : UIView
    {
        public UITableView() { }

        public UITableViewSource Source { get; set; }
        public void ReloadData() { }
        public void DeselectRow(NSIndexPath indexPath, bool animated) { }

        // A cell of the UITableViewCell subclass registered under the identifier; null without one, as UIKit without a prototype.
        public UITableViewCell DequeueReusableCell(string identifier) => Device.NewCell(identifier);

        public nint NumberOfRowsInSection(nint section) => Source == null ? 0 : Source.RowsInSection(this, section);

        public void ScrollToRow(NSIndexPath indexPath, UITableViewScrollPosition atScrollPosition, bool animated)
        {
            nint sections = Source == null ? 0 : Source.NumberOfSections(this);
            nint rows = indexPath.Section >= 0 && indexPath.Section < sections ? NumberOfRowsInSection(indexPath.Section) : 0;
            if (indexPath.Row < 0 || indexPath.Row >= rows)
                throw new InvalidOperationException($"NSRangeException: attempt to scroll to invalid index path: section {indexPath.Section}, row {indexPath.Row} ({sections} sections, {rows} rows)");
        }
    }

    public abstract class UITableViewSource : NSObject
    {
        public virtual nint NumberOfSections(UITableView tableView) => 1;
        public virtual nint RowsInSection(UITableView tableview, nint section) => throw Missing("RowsInSection", "tableView:numberOfRowsInSection:");
        public virtual UITableViewCell GetCell(UITableView tableView, NSIndexPath indexPath) => throw Missing("GetCell", "tableView:cellForRowAtIndexPath:");
        public virtual string TitleForHeader(UITableView tableView, nint section) => null;
        public virtual void RowSelected(UITableView tableView, NSIndexPath indexPath) { }
        public virtual void AccessoryButtonTapped(UITableView tableView, NSIndexPath indexPath) { }

        Exception Missing(string member, string selector) =>
            new InvalidOperationException($"NSInvalidArgumentException: {GetType().Name} does not override {member}: unrecognized selector -[{selector}]");
    }

    public class UITableViewCell : UIView
    {
        UILabel textLabel, detailTextLabel;

        public UITableViewCell() { }
        public UITableViewCell(UITableViewCellStyle style, string reuseIdentifier) { }

        public UILabel TextLabel => textLabel ??= AddLabel();
        /// <summary>
        /// Both labels exist whatever style the constructor got, unlike UIKit, where a
        /// Default-style cell has a null DetailTextLabel.
        /// </summary>
        public UILabel DetailTextLabel => detailTextLabel ??= AddLabel();

        UILabel AddLabel()
        {
            var label = new UILabel();
            AddSubview(label);
            return label;
        }
    }
}
