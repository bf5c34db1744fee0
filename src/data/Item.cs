using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>An item the shop holds and uses on clerks, clothes or fixtures.</summary>
	public class Item : BaseData
	{
		public string name_, explain_;
		/// <summary>What it works on (7 teaches a clerk a talent).</summary>
		public int type_;
		public int count_;
		public bool visible_, new_;

		/// <summary>Row: id, name, type, count, visible (0/1), explain.</summary>
		public Item(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			type_ = int.Parse(row[2]);
			count_ = int.Parse(row[3]);
			visible_ = row[4] == "1";
			explain_ = row[5];
		}

		public void CountUp(int n)
		{
			count_ += n;
		}

		/// <summary>Uses up n, down to no less than 0.</summary>
		public void CountDown(int n)
		{
			count_ -= n;
			if(count_ < 0)
			{
				count_ = 0;
			}
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteBoolean(bytes, visible_);
			StreamUtil.WriteBoolean(bytes, new_);
			StreamUtil.WriteInt(bytes, count_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("item " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
			new_ = StreamUtil.ReadBoolean(bytes);
			count_ = StreamUtil.ReadInt(bytes);
		}
	}
}
