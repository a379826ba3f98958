using System;
using Foundation;
using UIKit;
using CoreGraphics;

namespace iOSMutliplicationTester
{
	public class QuestionKeypad : UIView
	{
        public event EventHandler<EventData> ButtonTap;
		public void enableEnter (bool enable)
		{
			foreach (var btn in Subviews) {
				if (btn is UIButton) {
					// Matches on the visible title text, so renaming or localising the "enter"
					// caption stops this from finding the button; only the first match is changed.
					if (((UIButton)btn).TitleLabel.Text == "enter") {
						((UIButton)btn).Enabled = enable;
						return;
					}
				}
			}
		}
        public void enableAll (bool enable)
		{
			foreach (var btn in Subviews) {
				if (btn is UIButton) {
					((UIButton)btn).Enabled = enable;
				}
			}
		}
		protected void calcSquareSize ()
		{
		}
        void Btn_TouchUpInside (object sender, EventArgs e)
		{
            EventData ed = new EventData();
            // Listeners receive the tapped button's title under the "val" key.
            ed.data.Add("val", (string)((UIButton)sender).TitleLabel.Text);

            ButtonTap?.Invoke(sender, ed);
		}
	}



}
