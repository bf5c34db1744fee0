namespace data
{
	/// <summary>
	/// An event of the game's event tables: when it may run (its terms) and its script, one
	/// command a line (see AppData.ExecuteScript).
	/// </summary>
	public class EventData : BaseData
	{
		/// <summary>A passive script of eventDataSystem_: runs every step while its terms hold, silently.</summary>
		public const int TIMING_PASSIVE = 3;

		/// <summary>0 once; 2 again whenever its terms hold; TIMING_PASSIVE.</summary>
		public int timing_;
		/// <summary>Terms that must all hold, e.g. "day=1" (see AppData.CheckTermScript).</summary>
		public string[] termsScript_;
		public string[] script_;

		/// <summary>Row: id, timing, terms (comma-separated), then one command a field.</summary>
		public EventData(string[] row)
		{
			id_ = int.Parse(row[0]);
			timing_ = int.Parse(row[1]);
			termsScript_ = row[2].Split(',', System.StringSplitOptions.RemoveEmptyEntries);
			script_ = new string[row.Length - 3];
			System.Array.Copy(row, 3, script_, 0, script_.Length);
		}

		public override int GetTiming() { return timing_; }
	}
}
