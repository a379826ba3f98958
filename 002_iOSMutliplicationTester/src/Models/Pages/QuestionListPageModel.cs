using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace iOSMutliplicationTester.Models.Pages
{
	/// <summary>
	/// Page data for a titled list of quiz questions belonging to one user.
	/// </summary>
	public class QuestionListPageModel
	{
		private List<QuizData> questions_;

		private String title_;

		private User user_;

		public QuestionListPageModel() { }
		public List<QuizData> questions
		{
			set { }
		}

		public string title
		{
			set { }
		}
		public User user
		{
			set { }
		}

	}
}
