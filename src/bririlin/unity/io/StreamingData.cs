using System.Collections.Generic;
using System.IO;

namespace bririlin.unity.io {
	/// <summary>
	/// The data files shipped with the game (src/res): the catalogues as tab-separated tables,
	/// and the ban-word list.
	/// </summary>
	public class StreamingData {
		private static StreamingData instance_;

		private readonly string[] banWords_;

		private StreamingData() {
			List<string> words = new List<string>();
			foreach (string line in ReadLines("banword.txt")) {
				if (line.Length > 0) words.Add(line.ToLowerInvariant());
			}
			banWords_ = words.ToArray();
		}

		public static StreamingData GetInstance() {
			if (instance_ == null) instance_ = new StreamingData();
			return instance_;
		}

		private static IEnumerable<string> ReadLines(string name) {
			using (Stream s = typeof(StreamingData).Assembly.GetManifestResourceStream(name))
			using (StreamReader r = new StreamReader(s)) {
				string line;
				while ((line = r.ReadLine()) != null) yield return line.Trim('\r');
			}
		}

		/// <summary>
		/// The rows of a table file, each split at tabs; blank lines and lines starting with '#'
		/// (the column names) are left out.
		/// </summary>
		public string[][] ReadTable(string name) {
			List<string[]> rows = new List<string[]>();
			foreach (string line in ReadLines(name + ".tsv")) {
				if (line.Length == 0 || line[0] == '#') continue;
				rows.Add(line.Split('\t'));
			}
			return rows.ToArray();
		}

		/// <summary>Whether the text holds a banned word, in any letter case.</summary>
		public bool CheckIfHaveBanWord(string text) {
			string lower = text.ToLowerInvariant();
			foreach (string word in banWords_) {
				if (lower.Contains(word)) return true;
			}
			return false;
		}
	}
}
