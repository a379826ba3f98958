using System;
using System.Collections.Generic;
using System.Linq;
using ValleLor.Base32;
using SQLite;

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

		public TesterDatabase ()
		{
		}

		protected void createEmptyTables ()
		{
		}

		/// <summary>
		/// Where the SQLite file is kept. The returned path is empty, so the connection has no
		/// file.
		/// </summary>
		protected string DatabasePath {
			get {
				return "";
			}
		}

		public void setMultipliers (List<Multiplier> multipliers)
		{
		}

		// ============================================
		//
		//  Multipliers Table
		//
		// ============================================

		protected void createMutliplierTable ()
		{
		}

		// ============================================
		//
		//  Settings Table
		//
		// ============================================

		public void setUserSettings (List<UserSettings> userSettings)
		{
		}

		/// <summary>
		/// Writes one name and value pair from DBValues for the current user.
		/// </summary>
		public void setSpecicUserSetting (string name, string val)
		{
		}

		/// <summary>
		/// An empty id means the settings belong to no particular user yet.
		/// </summary>
		protected void createUserSettingsTable (string currentUserID = "")
		{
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
		}

		// This is called whent the settings menu 'change user'  user is pressed
		// When adding a new user:
		//		firstUser must already be created
		//		the new entry needs to create the default settings using the first user info in the DB
		//		default settings will initialize from the firstuser's settings, when new user entry is created

		// ==============================================

		public void addUser (string newName)
		{
		}

		/// <summary>
		/// The userID comes from the users table, not from a list position.
		/// </summary>
		public void renameUser (int userID, string newName)
		{
		}

		public void setCurrentUser (int userID)
		{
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
		}


		/// <summary>
		/// Creates error count rows for this user, one for each factor pair, counting from zero.
		/// </summary>
		protected void createErrorCounts (int userID)
		{
		}
	}


}
