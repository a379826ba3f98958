/*
 * Turns one finished test record into the ready-made strings of one history row.
 * createFromTestRecord reads the record once, sets every display property from it, and keeps the
 * record and its ID alongside them. All other members are plain get/set wrappers over the matching
 * fields.
 */
using System;
using System.Linq;

namespace iOSMutliplicationTester
{
	/// <summary>
	/// Preformatted strings for one row in the test history list, along with the record they came
	/// from.
	/// </summary>
	public class TestRowDisplayData
	{
		long _ID;
		bool _active;
		string _popupTitle;
		TestRecord _testRecord;
		string _testNumber;
		string _testDate;
		string _testTime;
		string _scoreFraction;
		string _scorePercent;
		string _testDuration;
		string _testMultiples;
		string _testMultiplesPrefixed;

		public TestRowDisplayData ()
		{
		}

		public long ID {
			get {
				return _ID;
			}
			set {
				_ID = value;
			}
		}

		public bool active {
			get {
				return _active;
			}
			set {
				_active = value;
			}
		}

		public string popupTitle {
			get {
				return _popupTitle;
			}
			set {
				_popupTitle = value;
			}
		}

		public TestRecord testRecord {
			get {
				return _testRecord;
			}
			set {
				_testRecord = value;
			}
		}

		public string testNumber {
			get {
				return _testNumber;
			}
			set {
				_testNumber = value;
			}
		}

		public string testDate {
			get {
				return _testDate;
			}
			set {
				_testDate = value;
			}
		}

		public string testTime {
			get {
				return _testTime;
			}
			set {
				_testTime = value;
			}
		}

		public string scoreFraction {
			get {
				return _scoreFraction;
			}
			set {
				_scoreFraction = value;
			}
		}

		public string scorePercent {
			get {
				return _scorePercent;
			}
			set {
				_scorePercent = value;
			}
		}

		public string testDuration {
			get {
				return _testDuration;
			}
			set {
				_testDuration = value;
			}
		}

		public string testMultiples {
			get {
				return _testMultiples;
			}
			set {
				_testMultiples = value;
			}
		}

		public string testMultiplesPrefixed {
			get {
				return _testMultiplesPrefixed;
			}
			set {
				_testMultiplesPrefixed = value;
			}
		}

		/// <summary>
		/// Fills the display strings from a single TestRecord.
		/// </summary>
		public void createFromTestRecord (TestRecord t)
		{
			// The duration becomes a TimeSpan so that whole minutes and leftover seconds can be
			// split out below.
			TimeSpan duration = TimeSpan.FromMilliseconds (t.testTimeMillisecs);
			// Bit n-1 of activeMultipliersInt marks table n as active, for n from 1 to
			// Settings.MAX_MULTIPLIER, and higher bits are ignored; a mask of 10 (binary 1010)
			// gives tables 2 and 4.
			var tables = Enumerable.Range (1, Settings.MAX_MULTIPLIER).Where (n => (t.activeMultipliersInt & 1 << (n - 1)) != 0).ToList ();

			ID = t.ID;
			testRecord = t;
			testNumber = "" + t.userTestID;
			testDate = t.completionTime.ToString ("yyyy-MM-dd");
			testTime = t.completionTime.ToString ("HH:mm");
			scoreFraction = t.correct + "/" + t.totalQuestions;
			// Math.Round rounds halves to the even neighbour, so a score of 82.5 shows as 82% and
			// 83.5 as 84%.
			scorePercent = Math.Round (t.score) + "%";
			// Minutes are the truncated total and can exceed 59, while seconds are padded to two
			// digits: 125,400 ms shows as 2:05 and 3,723,000 ms as 62:03.
			testDuration = String.Format ("{0}:{1:00}", (int)duration.TotalMinutes, duration.Seconds);
			testMultiples = String.Join (", ", tables);
			// Gives the same tables with an x prefix, such as "x2, x4"; a zero mask leaves both
			// strings empty.
			testMultiplesPrefixed = String.Join (", ", tables.Select (n => "x" + n));
			popupTitle = "Test " + testNumber + ", " + testDate + " " + testTime;
		}
	}
}
