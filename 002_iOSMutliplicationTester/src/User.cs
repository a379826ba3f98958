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
        /// SQLite-net assigns the id on insert; 0 marks a row not yet stored.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int userID { get { return _userID; } set { _userID = value; } }
        /// <summary>
        /// SQLite-net creates a unique index, so storing a name already held by another row fails.
        /// </summary>
        [Unique]
        public string userName { get { return _userName; } set { _userName = value; } }
    }
}
