/*
 * Maps a user row for SQLite-net and offers static helpers that forward to AppData.database.
 */
using SQLite;
using System;

namespace iOSMutliplicationTester
{
    [Serializable]
    public class User
    {
        private int _userID = 0;
        private string _userName;

        public User()
        {
        }

        /// <summary>
        /// SQLite assigns userID on insert; 0 is the value before that.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int userID { get { return _userID; } set { _userID = value; } }
        /// <summary>
        /// SQLite-net makes a unique index for this column when it creates the table, so the
        /// database rejects a second user with the same name.
        /// </summary>
        [Unique]
        public string userName { get { return _userName; } set { _userName = value; } }

        /// <summary>
        /// The user's name; get-only, so SQLite-net stores no column for it.
        /// </summary>
        public string name { get { return _userName; } }

        public static User[] GetUsers()
        {
            return AppData.database.getUsers();
        }

        public static User GetUser(int userID)
        {
            return AppData.database.getUser(userID);
        }

        public static void NewEntry(string userName)
        {
            AppData.database.addUser(userName);
        }

        public static void SaveEntry(User user)
        {
            AppData.database.renameUser(user.userID, user.userName);
        }
    }
}
