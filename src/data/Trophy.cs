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

		/// <summary>Row: id, name, explain.</summary>
		public Trophy(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			explain_ = row[2];
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteBoolean(bytes, visible_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("trophy " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
		}
	}
}
