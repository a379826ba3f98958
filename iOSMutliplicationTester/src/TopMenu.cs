using Foundation;
using UIKit;

namespace iOSMutliplicationTester
{
    /// <summary>
    /// The bar at the top of a page: a background image, and data slots the page fills for its
    /// handlers.
    /// </summary>
    [Register("TopMenu")]
    public class TopMenu : UIView
    {
        public enum MenuButtonType { None }

        protected UIImageView background = new UIImageView();

        public TopMenu()
        {
            AddSubview(background);
        }

        public bool LeftButtonVisible { get; set; }
        public MenuButtonType RightButtonType { get; set; }
        public object LeftButtonData { get; set; }
        public object MenuData { get; set; }

        public void UpdateBackground(UIImage image)
        {
            background.Image = image;
        }
    }
}
