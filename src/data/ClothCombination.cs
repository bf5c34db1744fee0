using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>
	/// A placement combination: any cloth of one side shown next to any cloth of the other side
	/// sells better.
	/// </summary>
	public class ClothCombination : BaseData
	{
		/// <summary>Found by the player.</summary>
		public bool visible_;
		public bool new_;
		/// <summary>The two sides, each a list of cloth ids.</summary>
		public int[][] combination_;
		public string explain_;

		/// <summary>Row: id, side 0 (comma list of cloth ids), side 1 (comma list), explain.</summary>
		public ClothCombination(string[] row)
		{
			id_ = int.Parse(row[0]);
			combination_ = new int[][] {
				System.Array.ConvertAll(row[1].Split(','), int.Parse),
				System.Array.ConvertAll(row[2].Split(','), int.Parse),
			};
			explain_ = row[3];
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteBoolean(bytes, visible_);
			StreamUtil.WriteBoolean(bytes, new_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("combination " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
			new_ = StreamUtil.ReadBoolean(bytes);
		}
	}
}
