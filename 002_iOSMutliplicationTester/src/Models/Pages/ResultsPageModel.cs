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
			set { }
		}

		public int correct
		{
			set { }
		}

		public int wrong
		{
			set { }
		}

		public double score
		{
			set { }
		}

		public string gradeLetter
		{
			set { }
		}

		public List<QuizData> questions
		{
			set { }
		}

		public long testTimeMillisecs
		{
			set { }
		}

		public Boolean useSound
		{
			set { }
		}

		public User user
		{
			set { }
		}

		public DateTime completedAt
		{
			set { }
		}

		public List<int> questionSequence
		{
			set { }
		}
	}
}
