using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace iOSMutliplicationTester.Models.Pages
{
	/// <summary>
	/// Page state for a running quiz: the current question, progress so far and per-quiz options
	/// for sound, speech and timer.
	/// </summary>
	public class QuizPageModel
	{
		// the elapsed time of the current quiz
		private String timeElapsed;

		// whether this page (quiz) should use sound when 
		// answering questions
		private Boolean useSound_;

		// whether a reference to each quiz question should
		// be spoken
		private Boolean speakQuestions_;

		// list of boolean values, true if questions is correct
		private List<Boolean> quizProgress_;

		// The model for the current question
		private QuizData quizData_;

		// show the timer (display elapsed time
		private Boolean showTimer_;

		// total questions for the current quiz
		private int totalQuestions_;

		//skip/omit any previously correct answers (questions)
		private Boolean skipCorrect_;

		// the user to which this page needs to show stuff
		private User user_;

		public string TimeElapsed
		{
			set { }
		}
		public bool useSound
		{
			set { }
		}

		public bool speakQuestions
		{
			set { }
		}

		public List<bool> quizProgress
		{
			set { }
		}
	
		public QuizData quizData
		{
			set { }
		}

		public bool showTimer
		{
			set { }
		}

		public int totalQuestions
		{
			set { }
		}

		public bool skipCorrect
		{
			set { }
		}

		public User user
		{
			set { }
		}

		public QuizPageModel()
		{
		}
	}
}
