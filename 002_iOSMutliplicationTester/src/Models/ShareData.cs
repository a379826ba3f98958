using System.Collections.Generic;
using ValleLor.Base32;


namespace iOSMutliplicationTester.Models {
	/// <summary>
	/// Write-only holder for a finished test's results; the setters store values and nothing here
	/// reads them back.
	/// </summary>
	public class ShareData {
		List<int> shareQuestions;
		int shareTestTime;
		string shareLetterGrade;
		string shareCompletedAt;

		public ShareData() {
		}

		public List<int> questions {
			set { shareQuestions = value; }
		}

		public int testTime {
			set { shareTestTime = value; }
		}

		public string letterGrade {
			set { shareLetterGrade = value; }
		}

		public string completedAt {
			set { shareCompletedAt = value; }
		}

	}
}
