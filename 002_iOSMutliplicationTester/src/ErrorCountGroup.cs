using System.Collections.Generic;

namespace iOSMutliplicationTester
{
	//  Grouping

	public class ErrorCountGroup : List<ErrorCounts>
	{
		string _key;

		public string Key
		{
			set
			{
				this._key = value;
			}
		}

		/// <summary>
		/// Items and key are ignored here; the group starts empty.
		/// </summary>
		public ErrorCountGroup(string key, List<ErrorCounts> items)
		{
		}
	}
}
