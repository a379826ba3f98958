using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using ValleLor.Encoding;


namespace iOSMutliplicationTester.Models {
	/// <summary>
	/// A finished test's results as a shared link carries them.
	/// </summary>
	public class ShareData {
		List<int> shareQuestions;
		int shareTestTime;
		string shareLetterGrade;
		string shareCompletedAt;

		public ShareData() {
		}

		public List<int> questions {
			get { return shareQuestions; }
			set { shareQuestions = value; }
		}

		public int testTime {
			get { return shareTestTime; }
			set { shareTestTime = value; }
		}

		public string letterGrade {
			get { return shareLetterGrade; }
			set { shareLetterGrade = value; }
		}

		public string completedAt {
			get { return shareCompletedAt; }
			set { shareCompletedAt = value; }
		}

		/// <summary>
		/// The results as JSON, in RFC 4648 Base32, whose letters, digits and '=' are safe in a URL.
		/// </summary>
		public string toBase32() {
			return new Base32(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this))).ToString();
		}

	}
}
