/*
 * One row per user and factor pair counting wrong answers. Adding a user seeds a zero row for each
 * of the 12 by 12 pairs, storing a test raises the count for each wrong answer, and overruling an
 * answer lowers it, never below zero.
 */
using System;
using SQLite;

namespace iOSMutliplicationTester
{
	[Serializable]
	public class ErrorCounts
	{
		int _ID;
		int _firstMultiplier;
		int _secondMultiplier;
		int _eventCount;
		int _answer;
		string _misc;       // reserved for future use
		int _userID;

		public ErrorCounts ()
		{
		}

		[PrimaryKey, AutoIncrement]
		public int ID {
			get {
				return _ID;
			}
			set {
				_ID = value;
			}
		}

		public int firstMultiplier {
			get {
				return _firstMultiplier;
			}
			set {
				_firstMultiplier = value;
			}
		}

		public int secondMultiplier {
			get {
				return _secondMultiplier;
			}
			set {
				_secondMultiplier = value;
			}
		}

		public int eventCount {
			get {
				return _eventCount;
			}
			set {
				_eventCount = value;
			}
		}

		/// <summary>
		/// Ignore keeps this out of the table, so rows read back carry its default of zero.
		/// </summary>
		[Ignore]
		public int answer {
			get {
				return _answer;
			}
			set {
				_answer = value;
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

		/// <summary>
		/// Counts are matched on this together with both factors.
		/// </summary>
		public int userID {
			get {
				return _userID;
			}
			set {
				_userID = value;
			}
		}
	}
}
