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

		public QuizData ()
		{
		}

		public int questionIndex {
			set {
			}
		}

		public int firstMultiplier {
			set {
				_firstMultiplier = value;
			}
		}

		public int secondMultiplier {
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
			set {
				_choices = value;
			}
		}

		public int userAnswerIndex {
			set {
				_userAnswerIndex = value;
			}
		}

		public int userAnswer {
			set {
				_userAnswer = value;
			}
		}

		/// <summary>
		/// Despite the name, the answer comes from the two factors, not from the choice index; set
		/// both factors first or the product uses stale or zero values.
		/// </summary>
		public void updateAnswerFromIndex ()
		{
			// For example 7 and 8 give 56.
			_answer = _firstMultiplier * _secondMultiplier;
		}

		public long duration {
			set {
				_duration = value;
			}
		}

		public bool isManualEntryQuestion {
			set {
				_isManualEntryQuestion = value;
			}
		}



	}
}
