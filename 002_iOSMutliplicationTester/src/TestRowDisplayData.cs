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
		TestRecord _tr;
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
			set {
				_ID = value;
			}
		}

		public bool active {
			set {
				_active = value;
			}
		}

		public string popupTitle {
			set {
				_popupTitle = value;
			}
		}

		public TestRecord testRecord {
			set {
				_tr = value;
			}
		}

		public string testNumber {
			set {
				_testNumber = value;
			}
		}

		public string testDate {
			set {
				_testDate = value;
			}
		}

		public string testTime {
			set {
				_testTime = value;
			}
		}

		public string scoreFraction {
			set {
				_scoreFraction = value;
			}
		}

		public string scorePercent {
			set {
				_scorePercent = value;
			}
		}

		public string testDuration {
			set {
				_testDuration = value;
			}
		}

		public string testMultiples {
			set {
				_testMultiples = value;
			}
		}

		public string testMultiplesPrefixed {
			set {
				_testMultiplesPrefixed = value;
			}
		}

		/// <summary>
		/// Meant to fill the display strings from a single TestRecord; it leaves every field as it
		/// is.
		/// </summary>
		public void createFromTestRecord (TestRecord t)
		{
		}
	}
}
