using System;

namespace iOSMutliplicationTester.Models.Data
{
	/// <summary>
	/// Backs up a user's local data to the "backups" blob container and restores it by code; each
	/// stage has its own event.
	/// </summary>
	public class BackupAndRestore
	{
		// blob container that holds the backups
		protected const string AZURE_BACKUP_CONTAINER = "backups";

		private static BackupAndRestore instance;

		/// <summary>
		/// Outgoing backup snapshot, held apart from the downloaded restore snapshot so the two
		/// never share one container.
		/// </summary>
		protected BackupContainer dataContainer;
		protected BackupContainer restoreDataContainer;

		// background task ids
		private nint taskIDBackup;
		/// <summary>
		/// nint matches the iOS background task identifier type.
		/// </summary>
		private nint taskIDVerifyRestoreCode;

		public event EventHandler<EventData> DataReadyToUpload;
		public event EventHandler<EventData> DataUploaded;
		public event EventHandler<EventData> DataUploadVerified;
		public event EventHandler<EventData> CodeVerified;
		public event EventHandler<EventData> RestoreDataReady;
		public event EventHandler<EventData> LocalDataDeleted;
		public event EventHandler<EventData> DataRestored;

		protected static BackupAndRestore instance_
		{
			set { }
		}

		public BackupAndRestore() { }

		public void Backup(string deviceDataID)
		{
		}

		public void VerifyRestoreCode(string deviceDataID)
		{
		}

		public void Restore(string deviceDataID)
		{
		}

		public void Replace(string deviceDataID)
		{
		}

		protected string DatabasePath { get; }
	}
}
