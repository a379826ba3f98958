using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using ValleLor.Encoding;
using SQLite;
using iOSMutliplicationTester.Models.Data;
using ValleLor.Multiplication;

namespace iOSMutliplicationTester
{
	/// <summary>
	/// Single owner of the SQLite connection; the lock is static so that every instance shares it.
	/// </summary>
	public class TesterDatabase
	{
		static object locker = new object();
		SQLiteConnection database;
		/// <summary>
		/// Raised once the database is ready so callers wait before reading from it.
		/// </summary>
		public event EventHandler<EventData> DBReady;
		User firstUser;
		long userCount;

		/// <summary>
		/// The settings kept once for the device; every other setting is kept for each user, under
		/// the name prefixed with the user's id.
		/// </summary>
		static readonly string[] deviceSettings = { DBValues.CURRENT_USER, DBValues.SESSION_COUNT, DBValues.HAS_RATED, DBValues.SETTINGS_VERSION, DBValues.DEVICE_DATA_ID };

		/// <summary>
		/// A user's settings when there is no first user to copy them from.
		/// </summary>
		static readonly Dictionary<string, string> userDefaults = new Dictionary<string, string> {
			{ DBValues.MAX_MULTIPLIER, "" + Settings.MAX_2ND_MULTIPLIER },
			{ DBValues.QUESTION_COUNT, "" + Settings.DEFAULT_QUESTION_COUNT },
			{ DBValues.SHOW_TIMER, DBValues.YES },
			{ DBValues.SKIP_CORRECT, DBValues.NO },
			{ DBValues.SPEAK_QUESTIONS, DBValues.NO },
			{ DBValues.SOUND, DBValues.YES },
			{ DBValues.ENTRY_MULTIPLE_CHOICE, DBValues.YES },
			{ DBValues.ENTRY_TYPING, DBValues.NO },
		};

		public TesterDatabase ()
		{
			database = new SQLiteConnection (DatabasePath);
		}

		/// <summary>
		/// Creates what is missing (the tables, the device's settings, the first user), then raises
		/// DBReady.
		/// </summary>
		public void open ()
		{
			lock (locker) {
				createEmptyTables ();
				initializeUsers ();
			}
			DBReady?.Invoke (this, new EventData ());
		}

		protected void createEmptyTables ()
		{
			database.CreateTable<User> ();
			database.CreateTable<UserSettings> ();
			database.CreateTable<Multiplier> ();
			database.CreateTable<ErrorCounts> ();
			database.CreateTable<QuestionRecord> ();
			database.CreateTable<TestRecord> ();
			createMutliplierTable ();
			createUserSettingsTable ();
		}

		/// <summary>
		/// Where the SQLite file is kept: in the user's personal folder.
		/// </summary>
		public static string DatabasePath {
			get {
				return Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "MultiplicationTester.db3");
			}
		}

		public void setMultipliers (List<Multiplier> multipliers)
		{
			lock (locker) {
				database.RunInTransaction (() => multipliers.ForEach (m => database.InsertOrReplace (m)));
			}
		}

		public List<Multiplier> getMultipliers ()
		{
			lock (locker) {
				return database.Table<Multiplier> ().OrderBy (m => m.ID).ToList ();
			}
		}

		// ============================================
		//
		//  Multipliers Table
		//
		// ============================================

		/// <summary>
		/// Every times table starts active; the rows are for the device, not for one user.
		/// </summary>
		protected void createMutliplierTable ()
		{
			if (database.Table<Multiplier> ().Count () == 0) {
				database.InsertAll (Enumerable.Range (1, Settings.MAX_MULTIPLIER).Select (id => new Multiplier () { ID = id, active = true }));
			}
		}

		// ============================================
		//
		//  Settings Table
		//
		// ============================================

		public void setUserSettings (List<UserSettings> userSettings)
		{
			lock (locker) {
				database.RunInTransaction (() => userSettings.ForEach (setting => database.InsertOrReplace (setting)));
			}
		}

		/// <summary>
		/// Writes one name and value pair from DBValues for the current user.
		/// </summary>
		public void setSpecicUserSetting (string name, string val)
		{
			lock (locker) {
				database.InsertOrReplace (new UserSettings () { settingName = settingKey (name, currentUserID ()), settingValue = val });
			}
		}

		/// <summary>
		/// Reads one value from DBValues for the current user, or null when it is not stored.
		/// </summary>
		public string getSetting (string name)
		{
			lock (locker) {
				return database.Find<UserSettings> (settingKey (name, currentUserID ()))?.settingValue;
			}
		}

		protected string currentUserID ()
		{
			return database.Find<UserSettings> (DBValues.CURRENT_USER)?.settingValue ?? "";
		}

		protected static string settingKey (string name, string userID)
		{
			return deviceSettings.Contains (name) ? name : userID + ":" + name;
		}

		/// <summary>
		/// An empty id means the settings belong to no particular user yet: the device's own
		/// settings, made once. A user's settings copy the first user's.
		/// </summary>
		protected void createUserSettingsTable (string currentUserID = "")
		{
			if (currentUserID == "") {
				if (database.Find<UserSettings> (DBValues.SETTINGS_VERSION) == null) {
					database.InsertAll (new [] {
						new UserSettings () { settingName = DBValues.SETTINGS_VERSION, settingValue = DBValues.SETTINGS_VERSION_VALUE },
						new UserSettings () { settingName = DBValues.SESSION_COUNT, settingValue = "0" },
						new UserSettings () { settingName = DBValues.HAS_RATED, settingValue = DBValues.NO },
						new UserSettings () { settingName = DBValues.DEVICE_DATA_ID, settingValue = newRestoreCode () },
					});
				}
				return;
			}

			foreach (var setting in userDefaults) {
				string value = firstUser == null ? setting.Value : database.Find<UserSettings> (settingKey (setting.Key, "" + firstUser.userID))?.settingValue ?? setting.Value;
				database.InsertOrReplace (new UserSettings () { settingName = settingKey (setting.Key, currentUserID), settingValue = value });
			}
		}

		/// <summary>
		/// The code this device's backup is stored under: 10 random bytes in Crockford's Base32, 16
		/// characters with no padding.
		/// </summary>
		protected static string newRestoreCode ()
		{
			return new Base32 (RandomNumberGenerator.GetBytes (10), Base32Format.Crockfords).ToString ();
		}


		// ============================================
		//
		//  Users Table
		//
		// ============================================

		// if no "users record", then threre are none, so no user is open, so create one
		// if a "users record", then user record exists, so open that as current user

		protected void initializeUsers ()
		{
			firstUser = database.Table<User> ().OrderBy (u => u.userID).FirstOrDefault ();
			userCount = database.Table<User> ().Count ();
			if (firstUser == null) {
				addUser ("User 1");
				setCurrentUser (firstUser.userID);
			}
		}

		// This is called whent the settings menu 'change user'  user is pressed
		// When adding a new user:
		//		firstUser must already be created
		//		the new entry needs to create the default settings using the first user info in the DB
		//		default settings will initialize from the firstuser's settings, when new user entry is created

		// ==============================================

		public void addUser (string newName)
		{
			lock (locker) {
				var user = new User () { userName = newName };
				database.RunInTransaction (() => {
					database.Insert (user);
					createUserSettingsTable ("" + user.userID);
					createErrorCounts (user.userID);
				});
				firstUser = firstUser ?? user;
				userCount++;
			}
		}

		/// <summary>
		/// The userID comes from the users table, not from a list position.
		/// </summary>
		public void renameUser (int userID, string newName)
		{
			lock (locker) {
				database.Update (new User () { userID = userID, userName = newName });
			}
		}

		public void setCurrentUser (int userID)
		{
			lock (locker) {
				database.InsertOrReplace (new UserSettings () { settingName = DBValues.CURRENT_USER, settingValue = "" + userID });
			}
		}

		/// <summary>
		/// Why a name can't be the user's (empty, a character from ILLEGAL_INPUT_CHARS, or another
		/// user's name), or null when it can.
		/// </summary>
		public string checkUserName (string name, int userID)
		{
			if (String.IsNullOrWhiteSpace (name)) {
				return "A name is needed.";
			}
			if (name.IndexOfAny (Settings.ILLEGAL_INPUT_CHARS.ToCharArray ()) >= 0) {
				return "A name can't hold any of " + Settings.ILLEGAL_INPUT_CHARS;
			}
			lock (locker) {
				if (database.Table<User> ().Any (u => u.userName == name && u.userID != userID)) {
					return "The name " + name + " is taken.";
				}
			}
			return null;
		}

		public User[] getUsers ()
		{
			lock (locker) {
				return database.Table<User> ().OrderBy (u => u.userID).ToArray ();
			}
		}

		public User getUser (int userID)
		{
			lock (locker) {
				return database.Find<User> (userID);
			}
		}




		// ============================================
		//
		//  Error Counts
		//
		// ============================================

		protected void updateLegacyRecords ()
		{
		}

		/// <summary>
		/// Adds tracking for question types, such as typed entry versus multiple choice, to
		/// existing data.
		/// </summary>
		protected void addQuestionTypeTracking ()
		{
		}


		/// <summary>
		/// Questions answered wrong raise that user's ErrorCounts for the same factor pair.
		/// </summary>
		public void addQuestions (List<QuestionRecord> questions, int userID)
		{
			lock (locker) {
				database.RunInTransaction (() => {
					database.InsertAll (questions);
					foreach (var question in questions.Where (q => !q.correct)) {
						var count = database.Table<ErrorCounts> ().FirstOrDefault (c => c.userID == userID && c.firstMultiplier == question.firstMultiplier && c.secondMultiplier == question.secondMultiplier)
							?? new ErrorCounts () { userID = userID, firstMultiplier = question.firstMultiplier, secondMultiplier = question.secondMultiplier };
						count.eventCount++;
						database.InsertOrReplace (count);
					}
				});
			}
		}

		public List<ErrorCounts> getErrorCounts (int userID)
		{
			lock (locker) {
				return database.Table<ErrorCounts> ().Where (c => c.userID == userID).ToList ();
			}
		}

		public List<QuestionRecord> getQuestions (long testID)
		{
			lock (locker) {
				return database.Table<QuestionRecord> ().Where (q => q.testID == testID).OrderBy (q => q.ID).ToList ();
			}
		}

		// ============================================
		//
		//  Test Records
		//
		// ============================================

		/// <summary>
		/// Stores the test as the user's next test: its userTestID is one more than the user's last.
		/// </summary>
		public void addTestRecord (TestRecord record)
		{
			lock (locker) {
				record.userTestID = database.Table<TestRecord> ().Where (t => t.userID == record.userID).OrderByDescending (t => t.userTestID).FirstOrDefault ()?.userTestID + 1 ?? 1;
				database.Insert (record);
			}
		}

		public TestRecord getTestRecord (long testID)
		{
			lock (locker) {
				return database.Table<TestRecord> ().FirstOrDefault (t => t.testID == testID);
			}
		}

		public List<TestRecord> getTestRecords (int userID)
		{
			lock (locker) {
				return database.Table<TestRecord> ().Where (t => t.userID == userID).OrderBy (t => t.completionTime).ToList ();
			}
		}

		public List<TestRecord> getTestRecordsByDate (int userID, DateTime start, DateTime end)
		{
			lock (locker) {
				return database.Table<TestRecord> ().Where (t => t.userID == userID && t.completionTime >= start && t.completionTime <= end).OrderBy (t => t.completionTime).ToList ();
			}
		}

		public List<User> getUsersForDateRange (DateTime from, DateTime to, int errorCount)
		{
			lock (locker) {
				return database.Table<TestRecord> ().Where (t => t.completionTime >= from && t.completionTime <= to && t.wrong >= errorCount).ToList ()
					.Select (t => t.userID).Distinct ().Select (id => database.Find<User> (id)).Where (u => u != null).ToList ();
			}
		}


		/// <summary>
		/// Counts a wrong answer as right: the question, its test's totals, score and grade, and the
		/// error count of its pair.
		/// </summary>
		public void overruleAnswer (int questionID)
		{
			lock (locker) {
				database.RunInTransaction (() => {
					var question = database.Find<QuestionRecord> (questionID);
					if (question == null || question.correct) {
						return;
					}
					question.correct = true;
					database.Update (question);

					var test = database.Table<TestRecord> ().First (t => t.testID == question.testID);
					test.correct++;
					test.wrong--;
					test.score = TestModel.scoreOf (test.correct, test.totalQuestions);
					test.grade = TestModel.gradeLetter (test.score);
					database.Update (test);

					var count = database.Table<ErrorCounts> ().FirstOrDefault (c => c.userID == test.userID && c.firstMultiplier == question.firstMultiplier && c.secondMultiplier == question.secondMultiplier);
					if (count != null && count.eventCount > 0) {
						count.eventCount--;
						database.Update (count);
					}
				});
			}
		}

		// ============================================
		//
		//  Settings page
		//
		// ============================================

		/// <summary>
		/// Stores the user and the settings as that user's; the active times tables are the device's.
		/// </summary>
		public void Save (User user, Model settings)
		{
			string id = "" + user.userID;
			Func<string, string, UserSettings> row = (name, value) => new UserSettings () { settingName = settingKey (name, id), settingValue = value };
			Func<bool, string> flag = on => on ? DBValues.YES : DBValues.NO;

			lock (locker) {
				database.InsertOrReplace (user);
			}
			setMultipliers (Enumerable.Range (1, Settings.MAX_MULTIPLIER).Select (n => new Multiplier () { ID = n, active = settings.Multiple.Contains (n) }).ToList ());
			setUserSettings (new List<UserSettings> () {
				row (DBValues.MAX_MULTIPLIER, "" + (settings.Multiplicand.Contains (Settings.MAX_2ND_MULTIPLIER) ? Settings.MAX_2ND_MULTIPLIER : Settings.MIN_2ND_MULTIPLIER)),
				row (DBValues.SHOW_TIMER, flag (settings.Timeout != null)),
				row (DBValues.SPEAK_QUESTIONS, flag (settings.SpeakQuestions)),
				row (DBValues.SKIP_CORRECT, flag (!settings.ConfirmationPage)),
				row (DBValues.ENTRY_MULTIPLE_CHOICE, flag (settings.AllowOptions)),
				row (DBValues.ENTRY_TYPING, flag (settings.AllowOpenEnded)),
			});
		}

		/// <summary>
		/// The user's tests for the share report: each test's answer mode, times and answers.
		/// </summary>
		public ShareText LoadShareText (int userID)
		{
			lock (locker) {
				var sessions = getTestRecords (userID).Select (test => {
					var questions = getQuestions (test.testID);
					return new TestSession () {
						Title = questions.All (q => q.isManualEntryQuestion) ? "Typed answers" : questions.Any (q => q.isManualEntryQuestion) ? "Mixed" : "Multiple choice",
						StartTime = test.completionTime.AddMilliseconds (-test.testTimeMillisecs),
						Duration = TimeSpan.FromMilliseconds (test.testTimeMillisecs),
						Answers = questions.Select (q => new AnswerDetails () {
							Question = new Question () { X = q.firstMultiplier, Y = q.secondMultiplier },
							IsCorrect = q.correct,
							KeysPressed = "" + q.userAnswer,
							Score = q.correct ? 1 : 0,
						}).ToList (),
					};
				}).ToList ();

				return new ShareText () {
					userID = userID,
					currVersion = database.Find<UserSettings> (DBValues.SETTINGS_VERSION).settingValue,
					userReports = { new UserReport () { userName = database.Find<User> (userID).userName, TestSessions = sessions } },
				};
			}
		}

		// ============================================
		//
		//  Backup
		//
		// ============================================

		public BackupContainer exportAll ()
		{
			lock (locker) {
				return new BackupContainer () {
					userSettingRecords = database.Table<UserSettings> ().ToList (),
					userRecords = database.Table<User> ().ToList (),
					testRecords = database.Table<TestRecord> ().ToList (),
					errorCountRecords = database.Table<ErrorCounts> ().ToList (),
					questionRecords = database.Table<QuestionRecord> ().ToList (),
					backupDate = DateTime.Now,
				};
			}
		}

		/// <summary>
		/// Replaces the users, settings, tests, questions and error counts with the backup's, keeping
		/// this device's own restore code.
		/// </summary>
		public void replaceAll (BackupContainer backup)
		{
			lock (locker) {
				string dataID = database.Find<UserSettings> (DBValues.DEVICE_DATA_ID).settingValue;
				database.RunInTransaction (() => {
					database.DeleteAll<User> ();
					database.DeleteAll<UserSettings> ();
					database.DeleteAll<TestRecord> ();
					database.DeleteAll<ErrorCounts> ();
					database.DeleteAll<QuestionRecord> ();
					// OR REPLACE writes the auto-incremented keys too, so the rows keep their ids.
					database.InsertAll (backup.userRecords, "OR REPLACE", false);
					database.InsertAll (backup.userSettingRecords, "OR REPLACE", false);
					database.InsertAll (backup.testRecords, "OR REPLACE", false);
					database.InsertAll (backup.errorCountRecords, "OR REPLACE", false);
					database.InsertAll (backup.questionRecords, "OR REPLACE", false);
					database.InsertOrReplace (new UserSettings () { settingName = DBValues.DEVICE_DATA_ID, settingValue = dataID });
				});
				initializeUsers ();
			}
		}

		/// <summary>
		/// Creates error count rows for this user, one for each factor pair, counting from zero.
		/// </summary>
		protected void createErrorCounts (int userID)
		{
			database.InsertAll (Enumerable.Range (1, Settings.MAX_MULTIPLIER).SelectMany (first => Enumerable.Range (1, Settings.MAX_2ND_MULTIPLIER)
				.Select (second => new ErrorCounts () { userID = userID, firstMultiplier = first, secondMultiplier = second })), false);
		}
	}


}
