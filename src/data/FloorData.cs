using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>A type of floor the shop can have.</summary>
	public class FloorData : BaseData
	{
		public string name_;
		/// <summary>Layout of the floor.</summary>
		public int type_;
		/// <summary>Clerk seats.</summary>
		public int clerkLength_;
		/// <summary>Price to make a floor of this type.</summary>
		public long price_;
		/// <summary>Offered to the player.</summary>
		public bool visible_;

		/// <summary>Row: id, name, type, clerkLength, price, visible (0/1).</summary>
		public FloorData(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			type_ = int.Parse(row[2]);
			clerkLength_ = int.Parse(row[3]);
			price_ = long.Parse(row[4]);
			visible_ = row[5] == "1";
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
				throw new System.IO.InvalidDataException("floor " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
		}
	}
}
