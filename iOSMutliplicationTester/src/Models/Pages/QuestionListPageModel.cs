/*
 * Bundles a list of QuizData questions with a title and a User; each sits in a private field
 * behind a plain property and stays null until set.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace iOSMutliplicationTester.Models.Pages
{
	public class QuestionListPageModel
	{
		private List<QuizData> questions_;

		private String title_;

		private User user_;

		public QuestionListPageModel() { }
		public List<QuizData> questions
		{
			get { return questions_; }
			set { questions_ = value; }
		}

		public string title
		{
			get { return title_; }
			set { title_ = value; }
		}
		public User user
		{
			get { return user_; }
			set { user_ = value; }
		}

	}
}
