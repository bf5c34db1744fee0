using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>A coordinate a customer asks for: the stats the chosen clothes must reach.</summary>
	public class Coordinate : BaseData
	{
		public string name_;
		public int casual_, grade_, dandy_, sexy_;
		/// <summary>0 not made, 1 made.</summary>
		public int state_;
		/// <summary>Event run before the coordinate is chosen, -1 none.</summary>
		public int preCoordinateEvent_;

		/// <summary>Row: id, name, casual, grade, dandy, sexy (the two pieces together, 0-20), preCoordinateEvent.</summary>
		public Coordinate(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			casual_ = int.Parse(row[2]);
			grade_ = int.Parse(row[3]);
			dandy_ = int.Parse(row[4]);
			sexy_ = int.Parse(row[5]);
			preCoordinateEvent_ = int.Parse(row[6]);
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
				throw new System.IO.InvalidDataException("coordinate " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			state_ = StreamUtil.ReadInt(bytes);
		}
	}
}
