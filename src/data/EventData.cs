namespace data
{
	/// <summary>An event of the game's event table: when it may run.</summary>
	public class EventData : BaseData
	{
		/// <summary>2: may run again; otherwise once.</summary>
		public int timing_;

		public EventData(string[] row)
		{
			id_ = int.Parse(row[0]);
			timing_ = int.Parse(row[1]);
		}

		public override int GetTiming() { return timing_; }
	}
}
