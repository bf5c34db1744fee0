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
		/// <summary>Signs shown for the effect on each parameter: n &gt; 0 n pluses, n &lt; 0 -n minuses.</summary>
		public int explainSense_, explainCharisma_, explainRepair_, explainSpeed_;
		/// <summary>The talent learned when this one reaches learnLevel_ (-1 none), and the event run then (-1 none).</summary>
		public int learnTalent_, learnLevel_, learnEvent_;

		/// <summary>
		/// Row: id, name, icon, lvUpPoints (comma list), sense, charisma, repair, speed, explain,
		/// learnTalent, learnLevel, learnEvent.
		/// </summary>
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
			learnTalent_ = int.Parse(row[9]);
			learnLevel_ = int.Parse(row[10]);
			learnEvent_ = int.Parse(row[11]);
			explainSense_ = Explain(bonusSense_);
			explainCharisma_ = Explain(bonusCharisma_);
			explainRepair_ = Explain(bonusRepair_);
			explainSpeed_ = Explain(bonusSpeed_);
		}

		/// <summary>One sign for every 5 points of bonus begun, at most 3.</summary>
		private static int Explain(int bonus)
		{
			return System.Math.Sign(bonus) * System.Math.Min(3, (System.Math.Abs(bonus) + 4) / 5);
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
