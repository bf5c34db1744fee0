/*
 * Holds a catalogue entry's item bonuses, which subclasses write to and read from save streams as
 * seven ints followed by one int for each clientele.
 */
using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>A catalogue entry that items can improve: the bonuses they add, kept in saves.</summary>
	public class BonusData : BaseData
	{
		public int itemBonusPrice_, itemBonusPopularity_, itemBonusAppeal_, itemBonusCasual_, itemBonusGrade_, itemBonusDandy_, itemBonusSexy_;
		/// <summary>Bonus per clientele (8).</summary>
		public int[] itemBonusCompatibility_ = new int[Character.CLIENTELE_TEXT.Length];

		protected void WriteItemBonus(ByteArrayOutputStream bytes)
		{
			// This order must match ReadItemBonus field for field, or every later value in the
			// save is read from the wrong place.
			foreach (int v in new int[] { itemBonusPrice_, itemBonusPopularity_, itemBonusAppeal_, itemBonusCasual_, itemBonusGrade_, itemBonusDandy_, itemBonusSexy_ })
			{
				StreamUtil.WriteInt(bytes, v);
			}
			foreach (int v in itemBonusCompatibility_)
			{
				StreamUtil.WriteInt(bytes, v);
			}
		}

		protected void ReadItemBonus(ByteArrayInputStream bytes)
		{
			itemBonusPrice_ = StreamUtil.ReadInt(bytes);
			itemBonusPopularity_ = StreamUtil.ReadInt(bytes);
			itemBonusAppeal_ = StreamUtil.ReadInt(bytes);
			itemBonusCasual_ = StreamUtil.ReadInt(bytes);
			itemBonusGrade_ = StreamUtil.ReadInt(bytes);
			itemBonusDandy_ = StreamUtil.ReadInt(bytes);
			itemBonusSexy_ = StreamUtil.ReadInt(bytes);
			// The count comes from the array's length, not from the stream, so the save must hold
			// exactly one int for each entry of CLIENTELE_TEXT.
			for(int i = 0;i < itemBonusCompatibility_.Length;i++)
			{
				itemBonusCompatibility_[i] = StreamUtil.ReadInt(bytes);
			}
		}
	}
}
