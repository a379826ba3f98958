/*
 * Builds a keypad of twelve custom buttons laid out as squares three to a row, and forwards each
 * tap through ButtonTap with the tapped button's title stored under "val".
 */
using System;
using Foundation;
using UIKit;
using CoreGraphics;

namespace iOSMutliplicationTester
{
	/// <summary>
	/// The keys 1 to 9, del, 0 and enter, in a grid of squares.
	/// </summary>
	public class QuestionKeypad : UIView
	{
        public event EventHandler<EventData> ButtonTap;

		public QuestionKeypad (CGRect frame) : base (frame)
		{
			foreach (string title in new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "del", "0", "enter" }) {
				UIButton btn = UIButton.FromType (UIButtonType.Custom);
				btn.SetTitle (title, UIControlState.Normal);
				btn.TouchUpInside += Btn_TouchUpInside;
				AddSubview (btn);
			}
			// Key positions come only from the width passed in here; the class does not override
			// layout, so resizing the view later leaves them where they were.
			calcSquareSize ();
		}

		public void enableEnter (bool enable)
		{
			foreach (var btn in Subviews) {
				if (btn is UIButton) {
					// The enter key is found by its title text, and the loop returns at the first
					// match.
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
			nfloat size = Frame.Width / 3;
			for (int i = 0; i < Subviews.Length; i++) {
				// Index i maps to column i % 3 and row i / 3, so with width 300 the key "6" (i =
				// 5) sits at x 200, y 100 with side 100.
				Subviews[i].Frame = new CGRect ((i % 3) * size, (i / 3) * size, size, size);
			}
		}
        void Btn_TouchUpInside (object sender, EventArgs e)
		{
            EventData ed = new EventData();
            ed.data.Add("val", ((UIButton)sender).TitleLabel.Text);

            ButtonTap?.Invoke(sender, ed);
		}
	}



}
