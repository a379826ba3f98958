using System;
using System.Collections.Generic;

namespace iOSMutliplicationTester.Models.Data
{
	/// <summary>
	/// One snapshot of every local table, marked serializable so it can travel as a single backup
	/// document.
	/// </summary>
	[Serializable]
	public class BackupContainer
	{
		public BackupContainer() { }

		private List<UserSettings> userSettingRecords_;
		private List<User> userRecords_;
		private List<TestRecord> testRecords_;
		private List<ErrorCounts> errorCountRecords_;
		private List<QuestionRecord> questionRecords_;
		/// <summary>
		/// When the snapshot was taken, carried with the data it describes.
		/// </summary>
		private DateTime backupDate_;

		public List<UserSettings> userSettingRecords
		{
			set { }
		}

		public List<User> userRecords
		{
			set { }
		}

		public List<TestRecord> testRecords
		{
			set { }
		}

		public List<ErrorCounts> errorCountRecords
		{
			set { }
		}

		public List<QuestionRecord> questionRecords
		{
			set { }
		}

		public DateTime backupDate
		{
			set { }
		}
	}
}
