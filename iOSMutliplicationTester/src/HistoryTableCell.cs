using System.CodeDom.Compiler;
using Foundation;
using UIKit;

namespace iOSMutliplicationTester
{
	[Register("HistoryTableCell")]
	public class HistoryTableCell : UITableViewCell
	{
		static HistoryTableCell() {
		}

		/// <summary>
		/// The test's number, date and time, duration, right of total, percent, grade, and the marks
		/// of the tables it used.
		/// </summary>
		public void UpdateCell(TestRecord t)	{
			var display = new TestRowDisplayData();
			display.createFromTestRecord(t);

			txtID.Text = display.testNumber;
			txtDate.Text = display.testDate + " " + display.testTime;
			txtDuration.Text = display.testDuration;
			txtFraction.Text = display.scoreFraction;
			txtScore.Text = display.scorePercent;
			txtGrade.Text = t.grade;

			UILabel[] marks = { m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, m11, m12 };
			for (int n = 1; n <= marks.Length; n++) {
				marks[n - 1].Text = "x" + n;
				marks[n - 1].Hidden = (t.activeMultipliersInt & 1 << (n - 1)) == 0;
			}
		}

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m1 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m10 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m11 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m12 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m2 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m3 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m4 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m5 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m6 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m7 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m8 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel m9 { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel txtDate { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel txtDuration { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel txtFraction { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel txtGrade { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel txtID { get; set; }

		[Outlet]
		[GeneratedCode("iOS Designer", "1.0")]
		UILabel txtScore { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (m1 != null) {
				m1.Dispose ();
				m1 = null;
			}
			if (m10 != null) {
				m10.Dispose ();
				m10 = null;
			}
			if (m11 != null) {
				m11.Dispose ();
				m11 = null;
			}
			if (m12 != null) {
				m12.Dispose ();
				m12 = null;
			}
			if (m2 != null) {
				m2.Dispose ();
				m2 = null;
			}
			if (m3 != null) {
				m3.Dispose ();
				m3 = null;
			}
			if (m4 != null) {
				m4.Dispose ();
				m4 = null;
			}
			if (m5 != null) {
				m5.Dispose ();
				m5 = null;
			}
			if (m6 != null) {
				m6.Dispose ();
				m6 = null;
			}
			if (m7 != null) {
				m7.Dispose ();
				m7 = null;
			}
			if (m8 != null) {
				m8.Dispose ();
				m8 = null;
			}
			if (m9 != null) {
				m9.Dispose ();
				m9 = null;
			}
			if (txtDate != null) {
				txtDate.Dispose ();
				txtDate = null;
			}
			if (txtDuration != null) {
				txtDuration.Dispose ();
				txtDuration = null;
			}
			if (txtFraction != null) {
				txtFraction.Dispose ();
				txtFraction = null;
			}
			if (txtGrade != null) {
				txtGrade.Dispose ();
				txtGrade = null;
			}
			if (txtID != null) {
				txtID.Dispose ();
				txtID = null;
			}
			if (txtScore != null) {
				txtScore.Dispose ();
				txtScore = null;
			}
		}
	}
}
