using System;
using SQLite;

namespace iOSMutliplicationTester
{
	[Serializable]
	public class TestRecord
	{
		int _ID;
		DateTime _completionTime;
		long _testID;
		long _testTime;
		int _totalQuestions;
		int _correct;
		int _wrong;
		double _score;
		/// <summary>
		/// Each bit marks one multiplier that was used, so testing only 10 and 12 sets two bits.
		/// </summary>
		int _activeMultipliersInt;    // a bit wise numeric for multiplers used [10..15]
		string _grade;				  // comma delimited string containing the multiplier factors used for the test
		string _misc;                 // for future expansion
		int _userID;
		int _userTestID;


		/// <summary>
		/// SQLite assigns the ID; userTestID counts tests for each user separately.
		/// </summary>
		[PrimaryKey, AutoIncrement]
		public int ID {
			set {
				_ID = value;
			}
		}

		public DateTime completionTime {
			set {
				_completionTime = value;
			}
		}

		public long testID {
			set {
				_testID = value;
			}
		}

		/// <summary>
		/// The column is named after the property, testTimeMillisecs, not after the field.
		/// </summary>
		public long testTimeMillisecs {
			set {
				_testTime = value;
			}
		}

		public int totalQuestions {
			set {
				_totalQuestions = value;
			}
		}

		public int correct {
			set {
				_correct = value;
			}
		}

		public int wrong {
			set {
				_wrong = value;
			}
		}

		public double score {
			set {
				_score = value;
			}
		}

		public int activeMultipliersInt {
			set {
				_activeMultipliersInt = value;
			}
		}

		public string grade {
			set {
				_grade = value;
			}
		}

		public string misc {
			set {
				_misc = value;
			}
		}

		public int userID {
			set {
				_userID = value;
			}
		}

		public int userTestID {
			set {
				_userTestID = value;
			}
		}
	}
}
