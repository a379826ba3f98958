using System.Collections.Generic;

namespace iOSMutliplicationTester
{
	/// <summary>
	/// One quiz question: two factors, the offered choices, what the user picked and how long it
	/// took.
	/// </summary>
	public class QuizData
	{
		int _firstMultiplier;
		int _secondMultiplier;
		int _answer;
		List<int> _choices;
		int _userAnswerIndex;
		int _userAnswer;
		long _duration;
		bool _isManualEntryQuestion;
		int _questionIndex;

		public QuizData ()
		{
		}

		public int questionIndex {
			get {
				return _questionIndex;
			}
			set {
				_questionIndex = value;
			}
		}

		public int firstMultiplier {
			get {
				return _firstMultiplier;
			}
			set {
				_firstMultiplier = value;
			}
		}

		public int secondMultiplier {
			get {
				return _secondMultiplier;
			}
			set {
				_secondMultiplier = value;
			}
		}

		public int answer {
			get {
				return _answer;
			}
		}

		public List<int> choices {
			get {
				return _choices;
			}
			set {
				_choices = value;
			}
		}

		public int userAnswerIndex {
			get {
				return _userAnswerIndex;
			}
			set {
				_userAnswerIndex = value;
			}
		}

		public int userAnswer {
			get {
				return _userAnswer;
			}
			set {
				_userAnswer = value;
			}
		}

		/// <summary>
		/// The answer comes from the two factors; set both factors first or the product uses stale or
		/// zero values.
		/// </summary>
		public void updateAnswerFromFactors ()
		{
			// For example 7 and 8 give 56.
			_answer = _firstMultiplier * _secondMultiplier;
		}

		public long duration {
			get {
				return _duration;
			}
			set {
				_duration = value;
			}
		}

		public bool isManualEntryQuestion {
			get {
				return _isManualEntryQuestion;
			}
			set {
				_isManualEntryQuestion = value;
			}
		}

		public bool answered { get; set; }

		/// <summary>
		/// Set when answered; an overruled wrong answer counts as correct.
		/// </summary>
		public bool correct { get; set; }

		/// <summary>
		/// The ID of the stored QuestionRecord, for a question read back from the database.
		/// </summary>
		public int recordID { get; set; }
	}
}
