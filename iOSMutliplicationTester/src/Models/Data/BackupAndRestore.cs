using System;
using Azure.Storage.Blobs;
using Newtonsoft.Json;

namespace iOSMutliplicationTester.Models.Data
{
	/// <summary>
	/// Backs up a user's local data to the "backups" blob container and restores it by code; each
	/// stage has its own event. The blob store is the one the BACKUP_STORAGE_CONNECTION_STRING
	/// setting names, by default the local development storage (Azurite). A failing store throws.
	/// </summary>
	public class BackupAndRestore
	{
		// blob container that holds the backups
		protected const string AZURE_BACKUP_CONTAINER = "backups";

		public static BackupAndRestore instance { get; private set; }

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
			set { instance = value; }
		}

		public BackupAndRestore()
		{
			instance_ = this;
		}

		protected BlobContainerClient backups()
		{
			var options = new BlobClientOptions();
			options.Retry.MaxRetries = 1;
			options.Retry.NetworkTimeout = TimeSpan.FromSeconds(10);
			string connection = Environment.GetEnvironmentVariable("BACKUP_STORAGE_CONNECTION_STRING") ?? "UseDevelopmentStorage=true";
			var container = new BlobServiceClient(connection, options).GetBlobContainerClient(AZURE_BACKUP_CONTAINER);
			container.CreateIfNotExists();
			return container;
		}

		/// <summary>
		/// Stores a snapshot of every table as JSON under the device's restore code.
		/// </summary>
		public void Backup(string deviceDataID)
		{
			dataContainer = AppData.database.exportAll();
			DataReadyToUpload?.Invoke(this, new EventData());

			BinaryData data = BinaryData.FromString(JsonConvert.SerializeObject(dataContainer));
			BlobClient blob = backups().GetBlobClient(deviceDataID);
			blob.Upload(data, true);
			DataUploaded?.Invoke(this, new EventData());

			DataUploadVerified?.Invoke(this, new EventData() { boolData = blob.GetProperties().Value.ContentLength == data.ToMemory().Length });
		}

		/// <summary>
		/// CodeVerified says in boolData whether a backup is stored under the code; none is under an
		/// empty code.
		/// </summary>
		public void VerifyRestoreCode(string deviceDataID)
		{
			bool stored = !String.IsNullOrEmpty(deviceDataID) && backups().GetBlobClient(deviceDataID).Exists().Value;
			CodeVerified?.Invoke(this, new EventData() { boolData = stored, stringData = deviceDataID });
		}

		/// <summary>
		/// Downloads the backup stored under the code.
		/// </summary>
		public void Restore(string deviceDataID)
		{
			restoreDataContainer = JsonConvert.DeserializeObject<BackupContainer>(backups().GetBlobClient(deviceDataID).DownloadContent().Value.Content.ToString());
			RestoreDataReady?.Invoke(this, new EventData());
		}

		/// <summary>
		/// Replaces the local data with the downloaded backup, then reloads the user and settings.
		/// </summary>
		public void Replace(string deviceDataID)
		{
			AppData.database.replaceAll(restoreDataContainer);
			LocalDataDeleted?.Invoke(this, new EventData());
			AppData.resetModel();
			DataRestored?.Invoke(this, new EventData());
		}

		protected string DatabasePath { get { return TesterDatabase.DatabasePath; } }
	}
}
