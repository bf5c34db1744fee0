using bririlin.unity.util;
using java.io;
using java.lang;
using java.util;

namespace data
{
	/// <summary>
	/// A person of the game: a customer who visits the shop, or a clerk who can be employed.
	/// </summary>
	public class Character : BaseData
	{
		/// <summary>The eight kinds of customers.</summary>
		public static string[] CLIENTELE_TEXT = {
			"ティーン", "学生", "OL", "ビジネスマン", "主婦", "シニア", "セレブ", "おしゃれ通",
		};

		/// <summary>The taste of each clientele: casual, grade, dandy, sexy (0-100).</summary>
		public static int[][] CLIENTELE_TASTE = {
			new int[] {80, 20, 20, 40},
			new int[] {70, 30, 40, 40},
			new int[] {40, 60, 20, 60},
			new int[] {20, 70, 80, 20},
			new int[] {70, 40, 30, 20},
			new int[] {40, 70, 60, 10},
			new int[] {20, 90, 50, 60},
			new int[] {50, 60, 50, 70},
		};

		public string lastName_, firstName_;
		/// <summary>0 customer, 1 clerk, 2 appears only in events (never visits).</summary>
		public int type_;
		/// <summary>0 male, 1 female.</summary>
		public int gender_;
		public int age_;
		/// <summary>0-7, an index into CLIENTELE_TEXT.</summary>
		public int clientele_;
		/// <summary>Image indices of the face and clothes.</summary>
		public int head_, bodyUpper_, bodyLower_;
		public int salary_;
		/// <summary>0-10.</summary>
		public int love_;
		public int visitCount_;
		/// <summary>0-100.</summary>
		public int satisfaction_;
		public int satisfactionCount_;
		/// <summary>The largest amount paid in one visit.</summary>
		public long payMax_;
		/// <summary>The character can be employed as a clerk.</summary>
		public bool employment_;
		public bool new_, visible_;
		public Job job_;
		/// <summary>Learned talents (game.Talent).</summary>
		public Vector talents_;
		/// <summary>Base parameters.</summary>
		public int sense_, charisma_, repair_, speed_;
		/// <summary>Parameters raised by items.</summary>
		public int itemBonusRepair_, itemBonusCharisma_, itemBonusSense_, itemBonusSpeed_;
		/// <summary>Purchases: object[] {Cloth, JInteger count, JInteger price}.</summary>
		public Vector history_;
		public string commentEmployment_, commentExplain_, commentDismissal_;
		/// <summary>
		/// How well each cloth and each fixture model suits this character's clientele (0-100, 0
		/// for clothes of the other gender), indexed by id. Set by UpdateCompatibilityChip.
		/// </summary>
		public int[] clothCompatibility_, modelCompatibility_;

		private int paramSense_, paramCharisma_, paramRepair_, paramSpeed_;
		private int jobId_;
		private int[] talentIds_;

		/// <summary>
		/// Row: id, lastName, firstName, type, gender, age, clientele, head, bodyUpper, bodyLower,
		/// salary, sense, charisma, repair, speed, employment (0/1), visible (0/1), job (-1 none),
		/// talents (comma list of talent ids, - none), commentEmployment, commentExplain,
		/// commentDismissal.
		/// </summary>
		public Character(string[] row)
		{
			id_ = int.Parse(row[0]);
			lastName_ = row[1];
			firstName_ = row[2];
			type_ = int.Parse(row[3]);
			gender_ = int.Parse(row[4]);
			age_ = int.Parse(row[5]);
			clientele_ = int.Parse(row[6]);
			head_ = int.Parse(row[7]);
			bodyUpper_ = int.Parse(row[8]);
			bodyLower_ = int.Parse(row[9]);
			salary_ = int.Parse(row[10]);
			sense_ = int.Parse(row[11]);
			charisma_ = int.Parse(row[12]);
			repair_ = int.Parse(row[13]);
			speed_ = int.Parse(row[14]);
			employment_ = row[15] == "1";
			visible_ = row[16] == "1";
			jobId_ = int.Parse(row[17]);
			talentIds_ = row[18] == "-" ? new int[0] : System.Array.ConvertAll(row[18].Split(','), int.Parse);
			commentEmployment_ = row[19];
			commentExplain_ = row[20];
			commentDismissal_ = row[21];
			new_ = employment_;
			satisfaction_ = 50;
			talents_ = new Vector();
			history_ = new Vector();
		}

		/// <summary>Resolves the starting job and talents.</summary>
		public void Link()
		{
			job_ = jobId_ >= 0 ? apdat_.jobs_[jobId_] : null;
			talents_.RemoveAllElements();
			for(int i = 0;i < talentIds_.Length;i++)
			{
				AddTalent(apdat_.talents_[talentIds_[i]]);
			}
			UpdateParameter();
		}

		public string GetFullName()
		{
			return lastName_ + " " + firstName_;
		}

		/// <summary>Learns a talent at level 1.</summary>
		public game.Talent AddTalent(TalentData talentData)
		{
			game.Talent talent = new game.Talent(talentData);
			talents_.AddElement(talent);
			return talent;
		}

		/// <summary>The clerk level: the sum of the levels of all learned talents.</summary>
		public int GetLevel()
		{
			int lv = 0;
			for(int i = 0;i < talents_.Size();i++)
			{
				lv += ((game.Talent)talents_.ElementAt(i)).lv_;
			}
			return lv;
		}

		/// <summary>Recomputes the parameters: base, item bonuses and talent bonuses by level.</summary>
		public void UpdateParameter()
		{
			int sense = sense_ + itemBonusSense_;
			int charisma = charisma_ + itemBonusCharisma_;
			int repair = repair_ + itemBonusRepair_;
			int speed = speed_ + itemBonusSpeed_;
			for(int i = 0;i < talents_.Size();i++)
			{
				game.Talent talent = (game.Talent)talents_.ElementAt(i);
				sense += talent.talentData_.bonusSense_ * talent.lv_;
				charisma += talent.talentData_.bonusCharisma_ * talent.lv_;
				repair += talent.talentData_.bonusRepair_ * talent.lv_;
				speed += talent.talentData_.bonusSpeed_ * talent.lv_;
			}
			paramSense_ = System.Math.Max(0, sense);
			paramCharisma_ = System.Math.Max(0, charisma);
			paramRepair_ = System.Math.Max(0, repair);
			paramSpeed_ = System.Math.Max(0, speed);
		}

		public int GetSense()
		{
			return paramSense_;
		}

		public int GetCharisma()
		{
			return paramCharisma_;
		}

		public int GetRepair()
		{
			return paramRepair_;
		}

		public int GetSpeed()
		{
			return paramSpeed_;
		}

		/// <summary>
		/// Rates every cloth and fixture model against the taste of this character's clientele:
		/// 100 less a quarter of the summed distance of casual/grade/dandy/sexy (item bonuses
		/// included), plus the item bonus for the clientele. Clothes for the other gender get 0.
		/// </summary>
		public void UpdateCompatibilityChip()
		{
			int[] taste = CLIENTELE_TASTE[clientele_];
			clothCompatibility_ = new int[apdat_.clothes_.Length];
			for(int i = 0;i < apdat_.clothes_.Length;i++)
			{
				Cloth cloth = apdat_.clothes_[i];
				if(cloth.gender_ != 2 && cloth.gender_ != gender_)
				{
					continue;
				}
				clothCompatibility_[i] = RateTaste(taste, cloth.casual_ + cloth.itemBonusCasual_, cloth.grade_ + cloth.itemBonusGrade_, cloth.dandy_ + cloth.itemBonusDandy_, cloth.sexy_ + cloth.itemBonusSexy_, cloth.itemBonusCompatibility_[clientele_]);
			}
			modelCompatibility_ = new int[apdat_.models_.Length];
			for(int i = 0;i < apdat_.models_.Length;i++)
			{
				ChipModel model = apdat_.models_[i];
				modelCompatibility_[i] = RateTaste(taste, model.casual_ + model.itemBonusCasual_, model.grade_ + model.itemBonusGrade_, model.dandy_ + model.itemBonusDandy_, model.sexy_ + model.itemBonusSexy_, model.itemBonusCompatibility_[clientele_]);
			}
		}

		private static int RateTaste(int[] taste, int casual, int grade, int dandy, int sexy, int bonus)
		{
			int distance = System.Math.Abs(taste[0] - casual) + System.Math.Abs(taste[1] - grade) + System.Math.Abs(taste[2] - dandy) + System.Math.Abs(taste[3] - sexy);
			int rate = 100 - distance / 4 + bonus;
			return rate < 0 ? 0 : (rate > 100 ? 100 : rate);
		}

		/// <summary>
		/// Writes the state play changes: flags, employment, visits and satisfaction, outfit, job,
		/// item bonuses, talents with their levels, and the purchase history.
		/// </summary>
		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteBoolean(bytes, visible_);
			StreamUtil.WriteBoolean(bytes, new_);
			StreamUtil.WriteBoolean(bytes, employment_);
			StreamUtil.WriteInt(bytes, salary_);
			StreamUtil.WriteInt(bytes, love_);
			StreamUtil.WriteInt(bytes, visitCount_);
			StreamUtil.WriteInt(bytes, satisfaction_);
			StreamUtil.WriteInt(bytes, satisfactionCount_);
			StreamUtil.WriteLong(bytes, payMax_);
			StreamUtil.WriteInt(bytes, head_);
			StreamUtil.WriteInt(bytes, bodyUpper_);
			StreamUtil.WriteInt(bytes, bodyLower_);
			StreamUtil.WriteInt(bytes, job_ != null ? job_.id_ : -1);
			StreamUtil.WriteInt(bytes, itemBonusRepair_);
			StreamUtil.WriteInt(bytes, itemBonusCharisma_);
			StreamUtil.WriteInt(bytes, itemBonusSense_);
			StreamUtil.WriteInt(bytes, itemBonusSpeed_);
			StreamUtil.WriteInt(bytes, talents_.Size());
			for(int i = 0;i < talents_.Size();i++)
			{
				game.Talent talent = (game.Talent)talents_.ElementAt(i);
				StreamUtil.WriteInt(bytes, talent.talentData_.id_);
				StreamUtil.WriteInt(bytes, talent.lv_);
			}
			StreamUtil.WriteInt(bytes, history_.Size());
			for(int i = 0;i < history_.Size();i++)
			{
				object[] o = (object[])history_.ElementAt(i);
				StreamUtil.WriteInt(bytes, ((Cloth)o[0]).id_);
				StreamUtil.WriteInt(bytes, ((JInteger)o[1]).IntValue());
				StreamUtil.WriteInt(bytes, ((JInteger)o[2]).IntValue());
			}
		}

		/// <summary>Reads back what Serialize wrote, then recomputes the parameters.</summary>
		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("character " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
			new_ = StreamUtil.ReadBoolean(bytes);
			employment_ = StreamUtil.ReadBoolean(bytes);
			salary_ = StreamUtil.ReadInt(bytes);
			love_ = StreamUtil.ReadInt(bytes);
			visitCount_ = StreamUtil.ReadInt(bytes);
			satisfaction_ = StreamUtil.ReadInt(bytes);
			satisfactionCount_ = StreamUtil.ReadInt(bytes);
			payMax_ = StreamUtil.ReadLong(bytes);
			head_ = StreamUtil.ReadInt(bytes);
			bodyUpper_ = StreamUtil.ReadInt(bytes);
			bodyLower_ = StreamUtil.ReadInt(bytes);
			int job = StreamUtil.ReadInt(bytes);
			job_ = job >= 0 ? apdat_.jobs_[job] : null;
			itemBonusRepair_ = StreamUtil.ReadInt(bytes);
			itemBonusCharisma_ = StreamUtil.ReadInt(bytes);
			itemBonusSense_ = StreamUtil.ReadInt(bytes);
			itemBonusSpeed_ = StreamUtil.ReadInt(bytes);
			talents_.RemoveAllElements();
			for(int length = StreamUtil.ReadInt(bytes), i = 0;i < length;i++)
			{
				game.Talent talent = AddTalent(apdat_.talents_[StreamUtil.ReadInt(bytes)]);
				talent.lv_ = StreamUtil.ReadInt(bytes);
			}
			history_.RemoveAllElements();
			for(int length = StreamUtil.ReadInt(bytes), i = 0;i < length;i++)
			{
				Cloth cloth = apdat_.clothes_[StreamUtil.ReadInt(bytes)];
				int count = StreamUtil.ReadInt(bytes);
				int price = StreamUtil.ReadInt(bytes);
				history_.AddElement(new object[] {cloth, new JInteger(count), new JInteger(price)});
			}
			UpdateParameter();
		}
	}
}
