/*
 * Bundles the error-count groups, the total of wrong questions and a User, each held in a private
 * field behind a plain get/set property.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace iOSMutliplicationTester.Models.Pages
{
	public class ErrorCountsPageModel
	{
		/// <summary>
		/// Stays null until a caller assigns a list, because the constructor sets nothing.
		/// </summary>
		private List<ErrorCountGroup> errorCountGroups_; 

		// the number of all questions found to be wrong
		private int allQuestionsWrongCount_;

		// the user
		private User user_;

		public ErrorCountsPageModel() { }

		public List<ErrorCountGroup> errorCountGroups
		{
			get { return errorCountGroups_; }
			set { errorCountGroups_ = value; }
		}
		public int allQuestionsWrongCount
		{
			get { return allQuestionsWrongCount_; }
			set { allQuestionsWrongCount_ = value; }
		}
		public User user
		{
			get { return user_; }
			set { user_ = value; }
		}
	}
}
