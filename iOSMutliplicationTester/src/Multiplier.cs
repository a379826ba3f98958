/*
 * One device-wide row per times table: ID is the table number, 1 to 12, and active says whether
 * tests use it.
 */
using SQLite;

namespace iOSMutliplicationTester
{
	public class Multiplier
	{
		int _ID;
		bool _active;

		public Multiplier ()
		{
		}

		[PrimaryKey]
		public int ID {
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
	}
}
