using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>A seasonal event of the shop.</summary>
	public class ShopEvent : BaseData
	{
		public string name_;
		/// <summary>The month (1-12) it takes place.</summary>
		public int month_;
		/// <summary>0 not held this year, 1 held.</summary>
		public int state_;

		/// <summary>Row: id, name, month.</summary>
		public ShopEvent(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			month_ = int.Parse(row[2]);
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteInt(bytes, state_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("shop event " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			state_ = StreamUtil.ReadInt(bytes);
		}
	}
}
