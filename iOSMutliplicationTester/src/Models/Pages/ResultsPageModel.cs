using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace iOSMutliplicationTester.Models.Pages
{
	/// <summary>
	/// Page data for one finished quiz: counts, score, grade, timing and the order questions were
	/// asked.
	/// </summary>
	public class ResultsPageModel
	{
		// the total number of questions that were asked
		private int totalQuestions_;

		// number of correct answers
		private int correct_;

		// number of wrong answers
		private int wrong_;

		// percent correct - score
		private Double score_;

		// letter grade
		private String gradeLetter_;

		// question list with data
		private List<QuizData> questions_;

		// long for test elapsed time
		private long testTimeMillisecs_;

		// whether this test (quiz) used sound when 
		// answering questions
		private Boolean useSound_;

		// user to associate to this grouping of data
		private User user_;

		//timestamp
		private DateTime completedAt_;

		// the sequence in which the questions were asked
		private List<Int32> questionSequence_;

		public ResultsPageModel() { }


		public int totalQuestions
		{
			get { return totalQuestions_; }
			set { totalQuestions_ = value; }
		}

		public int correct
		{
			get { return correct_; }
			set { correct_ = value; }
		}

		public int wrong
		{
			get { return wrong_; }
			set { wrong_ = value; }
		}

		public double score
		{
			get { return score_; }
			set { score_ = value; }
		}

		public string gradeLetter
		{
			get { return gradeLetter_; }
			set { gradeLetter_ = value; }
		}

		public List<QuizData> questions
		{
			get { return questions_; }
			set { questions_ = value; }
		}

		public long testTimeMillisecs
		{
			get { return testTimeMillisecs_; }
			set { testTimeMillisecs_ = value; }
		}

		public Boolean useSound
		{
			get { return useSound_; }
			set { useSound_ = value; }
		}

		public User user
		{
			get { return user_; }
			set { user_ = value; }
		}

		public DateTime completedAt
		{
			get { return completedAt_; }
			set { completedAt_ = value; }
		}

		public List<int> questionSequence
		{
			get { return questionSequence_; }
			set { questionSequence_ = value; }
		}
	}
}
