/*
 * One stored result per completed test. On insert, userTestID becomes one past the user's highest,
 * so a user's first test is 1. A user's records are listed by completionTime. Overruling an answer
 * moves one from wrong to correct and recomputes score and grade. testID links the record to its
 * question rows.
 */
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
		/// For example, tables 2, 5 and 12 set bits 1, 4 and 11: 2 + 16 + 2048 = 2066.
		/// </summary>
		int _activeMultipliersInt;    // a bit wise numeric for multiplers used: bit n-1 for table n
		string _grade;				  // the letter grade of the test
		string _misc;                 // for future expansion
		int _userID;
		int _userTestID;


		[PrimaryKey, AutoIncrement]
		public int ID {
			get {
				return _ID;
			}
			set {
				_ID = value;
			}
		}

		public DateTime completionTime {
			get {
				return _completionTime;
			}
			set {
				_completionTime = value;
			}
		}

		public long testID {
			get {
				return _testID;
			}
			set {
				_testID = value;
			}
		}

		/// <summary>
		/// The share report takes the start time as completionTime minus this; 90000 ms before a
		/// 10:01:30 finish gives 10:00:00.
		/// </summary>
		public long testTimeMillisecs {
			get {
				return _testTime;
			}
			set {
				_testTime = value;
			}
		}

		public int totalQuestions {
			get {
				return _totalQuestions;
			}
			set {
				_totalQuestions = value;
			}
		}

		public int correct {
			get {
				return _correct;
			}
			set {
				_correct = value;
			}
		}

		public int wrong {
			get {
				return _wrong;
			}
			set {
				_wrong = value;
			}
		}

		public double score {
			get {
				return _score;
			}
			set {
				_score = value;
			}
		}

		public int activeMultipliersInt {
			get {
				return _activeMultipliersInt;
			}
			set {
				_activeMultipliersInt = value;
			}
		}

		public string grade {
			get {
				return _grade;
			}
			set {
				_grade = value;
			}
		}

		public string misc {
			get {
				return _misc;
			}
			set {
				_misc = value;
			}
		}

		public int userID {
			get {
				return _userID;
			}
			set {
				_userID = value;
			}
		}

		/// <summary>
		/// Assigned when the record is added, so any value the caller sets here is overwritten.
		/// </summary>
		public int userTestID {
			get {
				return _userTestID;
			}
			set {
				_userTestID = value;
			}
		}
	}
}
