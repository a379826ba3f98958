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

		// skip the feedback after a correct answer
		private Boolean skipCorrect_;

		// the user to which this page needs to show stuff
		private User user_;

		public string TimeElapsed
		{
			get { return timeElapsed; }
			set { timeElapsed = value; }
		}
		public bool useSound
		{
			get { return useSound_; }
			set { useSound_ = value; }
		}

		public bool speakQuestions
		{
			get { return speakQuestions_; }
			set { speakQuestions_ = value; }
		}

		public List<bool> quizProgress
		{
			get { return quizProgress_; }
			set { quizProgress_ = value; }
		}
	
		public QuizData quizData
		{
			get { return quizData_; }
			set { quizData_ = value; }
		}

		public bool showTimer
		{
			get { return showTimer_; }
			set { showTimer_ = value; }
		}

		public int totalQuestions
		{
			get { return totalQuestions_; }
			set { totalQuestions_ = value; }
		}

		public bool skipCorrect
		{
			get { return skipCorrect_; }
			set { skipCorrect_ = value; }
		}

		public User user
		{
			get { return user_; }
			set { user_ = value; }
		}

		public QuizPageModel()
		{
		}

		// the digits typed so far on the keypad
		public string Entered { get; set; } = "";

		// when the question was handed to the screen, for the answer's duration
		private readonly DateTime shownAt = DateTime.Now;

		public void markQuestionClick(int choice)
		{
			quizData_.userAnswerIndex = choice;
			markAnswer(quizData_.choices[choice]);
		}

		public void markTypedAnswer(int value)
		{
			markAnswer(value);
		}

		protected void markAnswer(int value)
		{
			quizData_.userAnswer = value;
			quizData_.correct = value == quizData_.answer;
			quizData_.answered = true;
			quizData_.duration = (long)(DateTime.Now - shownAt).TotalMilliseconds;
		}

		public bool checkQuestionCorrect()
		{
			return quizData_.correct;
		}
	}
}
