/*
 * Holds one snapshot of the app's data: one list per record kind and the backup time.
 * BackupAndRestore fills it from the database export, serializes it to JSON for upload, and
 * deserializes a downloaded copy before replacing local data.
 */
using System;
using System.Collections.Generic;

namespace iOSMutliplicationTester.Models.Data
{
	[Serializable]
	public class BackupContainer
	{
		/// <summary>
		/// Json.NET can build the object with this constructor during Restore, then fill it through
		/// the setters.
		/// </summary>
		public BackupContainer() { }

		private List<UserSettings> userSettingRecords_;
		private List<User> userRecords_;
		private List<TestRecord> testRecords_;
		private List<ErrorCounts> errorCountRecords_;
		private List<QuestionRecord> questionRecords_;
		/// <summary>
		/// Stays DateTime.MinValue unless something sets it.
		/// </summary>
		private DateTime backupDate_;

		public List<UserSettings> userSettingRecords
		{
			get { return userSettingRecords_; }
			set { userSettingRecords_ = value; }
		}

		public List<User> userRecords
		{
			get { return userRecords_; }
			set { userRecords_ = value; }
		}

		public List<TestRecord> testRecords
		{
			get { return testRecords_; }
			set { testRecords_ = value; }
		}

		public List<ErrorCounts> errorCountRecords
		{
			get { return errorCountRecords_; }
			set { errorCountRecords_ = value; }
		}

		public List<QuestionRecord> questionRecords
		{
			get { return questionRecords_; }
			set { questionRecords_ = value; }
		}

		public DateTime backupDate
		{
			get { return backupDate_; }
			set { backupDate_ = value; }
		}
	}
}
