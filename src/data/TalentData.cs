using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>
	/// A talent a clerk can learn. Its level runs from 1 to lvUpPoints_.Length + 1, and each
	/// level adds the per-level bonuses to the clerk's parameters.
	/// </summary>
	public class TalentData : BaseData
	{
		public string name_;
		public int icon_;
		/// <summary>Medals needed to go from level n to n + 1 are lvUpPoints_[n - 1].</summary>
		public int[] lvUpPoints_;
		/// <summary>Parameter bonus per level of the talent.</summary>
		public int bonusSense_, bonusCharisma_, bonusRepair_, bonusSpeed_;
		public string explain_;

		/// <summary>Row: id, name, icon, lvUpPoints (comma list), sense, charisma, repair, speed, explain.</summary>
		public TalentData(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			icon_ = int.Parse(row[2]);
			lvUpPoints_ = System.Array.ConvertAll(row[3].Split(','), int.Parse);
			bonusSense_ = int.Parse(row[4]);
			bonusCharisma_ = int.Parse(row[5]);
			bonusRepair_ = int.Parse(row[6]);
			bonusSpeed_ = int.Parse(row[7]);
			explain_ = row[8];
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("talent " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
		}
	}
}
