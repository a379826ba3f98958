/*
 * One answered question of a test, kept as a SQLite row: its two factors, the user's answer,
 * whether it was right, how long it took, and whether it was typed.
 */
namespace iOSMutliplicationTester
{
    [System.Serializable()]
    public class QuestionRecord
    {
        /// <summary>
        /// -1 marks a record not yet inserted, since the AutoIncrement primary key is assigned by
        /// SQLite on insert.
        /// </summary>
        private int _ID = -1;
        /// <summary>
        /// -1 until the record is tied to a test.
        /// </summary>
        private long _testID = -1;
        private int _firstMultiplier;
        private int _secondMultiplier;
        private int _userAnswer;
        /// <summary>
        /// A new record counts as correct until set otherwise.
        /// </summary>
        private bool _correct = true;
        /// <summary>
        /// Time taken, in milliseconds.
        /// </summary>
        private long _durationMilliSec = 0;
        private string _misc = null;
        private bool _isManualEntryQuestion = false;
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get { return _ID; } set { _ID = value; } }
        public long testID { get { return _testID; } set { _testID = value; } }
        public void serialize()
        {
        }
        public void deserialize()
        {
        }
        public int firstMultiplier { get { return _firstMultiplier; } set { _firstMultiplier = value; } }
        public int secondMultiplier { get { return _secondMultiplier; } set { _secondMultiplier = value; } }
        public int userAnswer { get { return _userAnswer; } set { _userAnswer = value; } }
        public bool correct { get { return _correct; } set { _correct = value; } }
        public long durationMilliSec { get { return _durationMilliSec; } set { _durationMilliSec = value; } }
        public string misc { get { return _misc; } set { _misc = value; } }
        public bool isManualEntryQuestion { get { return _isManualEntryQuestion; } set { _isManualEntryQuestion = value; } }
    }
}
