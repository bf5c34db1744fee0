using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>A show that can be held on a floor's stage.</summary>
	public class Stage : BaseData
	{
		public string name_;
		/// <summary>Offered to the player.</summary>
		public bool visible_;
		/// <summary>Times it has been held.</summary>
		public int count_;
		/// <summary>The characters who may come while it is held.</summary>
		public int[] visitors_;

		/// <summary>Row: id, name, visible (0/1), visitors (comma list of character ids, - none).</summary>
		public Stage(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			visible_ = row[2] == "1";
			visitors_ = row[3] == "-" ? new int[0] : System.Array.ConvertAll(row[3].Split(','), int.Parse);
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteBoolean(bytes, visible_);
			StreamUtil.WriteInt(bytes, count_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("stage " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
			count_ = StreamUtil.ReadInt(bytes);
		}
	}
}
