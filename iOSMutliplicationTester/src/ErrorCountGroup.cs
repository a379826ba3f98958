using System.Collections.Generic;

namespace iOSMutliplicationTester
{
	//  Grouping

	public class ErrorCountGroup : List<ErrorCounts>
	{
		string _key;

		public string Key
		{
			get {
				return _key;
			}
			set
			{
				this._key = value;
			}
		}

		/// <summary>
		/// The group under its key, holding the items.
		/// </summary>
		public ErrorCountGroup(string key, List<ErrorCounts> items)
		{
			Key = key;
			AddRange(items);
		}

		/// <summary>
		/// How often each question of the group was missed.
		/// </summary>
		public int getErrorCount()
		{
			return Count == 0 ? 0 : this[0].eventCount;
		}
	}
}
