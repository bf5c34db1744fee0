using data;

namespace game
{
	/// <summary>A talent a character has learned, at its level.</summary>
	public class Talent
	{
		public TalentData talentData_;
		public int lv_;

		/// <summary>A newly learned talent, at level 1.</summary>
		public Talent(TalentData talentData)
		{
			talentData_ = talentData;
			lv_ = 1;
		}
	}
}
