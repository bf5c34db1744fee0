using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>An award the shop can earn.</summary>
	public class Trophy : BaseData
	{
		public string name_, explain_;
		/// <summary>Earned.</summary>
		public bool visible_;
		public bool new_;
		/// <summary>The year it was earned, -1 not yet.</summary>
		public int finishYear_ = -1;
		/// <summary>Points it adds to the final score.</summary>
		public int clearPoint_;
		/// <summary>Terms that earn it, as an event's (see AppData.CheckTermScript).</summary>
		public string[] termsScript_;

		/// <summary>Row: id, name, explain, clearPoint, terms (comma-separated).</summary>
		public Trophy(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			explain_ = row[2];
			clearPoint_ = int.Parse(row[3]);
			termsScript_ = row[4].Split(',');
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteBoolean(bytes, visible_);
			StreamUtil.WriteBoolean(bytes, new_);
			StreamUtil.WriteInt(bytes, finishYear_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("trophy " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
			new_ = StreamUtil.ReadBoolean(bytes);
			finishYear_ = StreamUtil.ReadInt(bytes);
		}
	}
}
