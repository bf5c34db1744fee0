using bririlin.unity.ui;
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

		/// <summary>Assets (wealth rank) of each clientele.</summary>
		public static int[] CLIENTELE_ASSETS = { 1, 1, 2, 3, 2, 3, 5, 3 };

		/// <summary>Sprite sheets of the body parts by direction (0 up-right, 1 down-right, 2 down-left, 3 up-left).</summary>
		public static int[] SEB_BODY_LOWER_MOVE = { 0, 1, 2, 3 };
		public static int[] SEB_BODY_UPPER_MOVE00 = { 0, 1, 2, 3 };
		/// <summary>Upper body holding an item.</summary>
		public static int[] SEB_BODY_UPPER_MOVE01 = { 4, 5, 6, 7 };
		public static int[] SEB_BODY_MOVE_CLERK = { 8, 9, 10, 11 };
		public static int[] SEB_BODY_UPPER_SHAKE = { 12, 13, 14, 15 };
		public static int[] SEB_BODY_SHAKE_CLERK = { 16, 17, 18, 19 };
		public static int[] SEB_BODY_UPPER_CLEAN = { 20, 21, 22, 23 };
		public static int[] SEB_BODY_UPPER_CLEANER = { 24, 25, 26, 27 };
		public static int[] SEB_HEAD_MOVE = { 0, 1, 2, 3 };
		public static int[] SEB_HEAD_SHAKE = { 4, 5, 6, 7 };
		public static int[] SEB_HEAD_SEIZE = { 8, 9, 10, 11 };
		public static int[] SEB_HEAD_CLEAN = { 12, 13, 14, 15 };
		public static int[] SEB_HEAD_CLEANER = { 16, 17, 18, 19 };
		/// <summary>One step (dx, dy) in each direction.</summary>
		public static int[][] ROUTE_VECTOR = { new int[] { 2, -1 }, new int[] { 2, 1 }, new int[] { -2, 1 }, new int[] { -2, -1 } };
		/// <summary>Walk speed without the speed parameter, in 1/100 px a step.</summary>
		public const int WALK_SPEED = 300;

		public string lastName_, firstName_;
		/// <summary>0 customer, 1 clerk, 2 appears only in events (visits only as a stage's visitor).</summary>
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
		/// <summary>The request the character brings to the shop, or null.</summary>
		public RequestData request_;
		/// <summary>The panel shown while this customer is followed.</summary>
		public CoordinateInfo coordinateInfo_;
		/// <summary>People on the map playing this character.</summary>
		public int refCount_;
		/// <summary>The balloon (resCom_ frame) over the clerk on the hire screen, -1 none.</summary>
		public int employmentFukidashi_;

		private int paramSense_, paramCharisma_, paramRepair_, paramSpeed_;
		private int jobId_;
		private int[] talentIds_;

		/// <summary>
		/// Row: id, lastName, firstName, type, gender, age, clientele, head, bodyUpper, bodyLower,
		/// salary, sense, charisma, repair, speed, employment (0/1), visible (0/1), job (-1 none),
		/// talents (comma list of talent ids, - none), commentEmployment, commentExplain,
		/// commentDismissal, employmentFukidashi.
		/// </summary>
		public Character(string[] row)
		{
			coordinateInfo_ = new CoordinateInfo(this);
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
			employmentFukidashi_ = int.Parse(row[22]);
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

		public void UpRefCount()
		{
			refCount_++;
		}

		public void DownRefCount()
		{
			if(refCount_ > 0)
			{
				refCount_--;
			}
		}

		/// <summary>Face image; the job never changes it.</summary>
		public int GetHead(bool job)
		{
			return head_;
		}

		/// <summary>Upper body image, the job's uniform when job is true and the job has one.</summary>
		public int GetBodyUpper(bool job)
		{
			return job && job_ != null && job_.bodyUpper_ != -1 ? job_.bodyUpper_ : bodyUpper_;
		}

		public int GetBodyLower(bool job)
		{
			return job && job_ != null && job_.bodyLower_ != -1 ? job_.bodyLower_ : bodyLower_;
		}

		/// <summary>Takes a job: the job counts one more change to it.</summary>
		public void ChangeJob(Job job)
		{
			job_ = job;
			job.changeJobCount_++;
			apdat_.IntJobHumanNum();
		}

		public int GetWalkSpeed()
		{
			return WALK_SPEED + GetSpeed();
		}

		/// <summary>Satisfaction (0-100), plus 5 a love point when love is true.</summary>
		public int GetSoul(bool love)
		{
			return satisfaction_ + (love ? love_ * 5 : 0);
		}

		/// <summary>Assets of the clientele, plus 1 for every 5 love points when love is true.</summary>
		public int GetAssets(bool love)
		{
			return CLIENTELE_ASSETS[clientele_] + (love ? love_ / 5 : 0);
		}

		/// <summary>Books a purchase in the history (one entry a cloth) and the pieces sold of the cloth and its maker (in all and this year), and raises satisfaction by the count.</summary>
		public void UpdatePurchaseHistory(Cloth cloth, int count, int price)
		{
			cloth.salesCount_ += count;
			cloth.maker_.salesCount_ += count;
			cloth.maker_.yearSalesCount_ += count;
			for(int i = 0;i < history_.Size();i++)
			{
				object[] o = (object[])history_.ElementAt(i);
				if(o[0] == cloth)
				{
					count += ((JInteger)o[1]).IntValue();
					history_.RemoveElementAt(i);
					break;
				}
			}
			history_.AddElement(new object[] {cloth, new JInteger(count), new JInteger(price)});
			satisfaction_ = System.Math.Min(100, satisfaction_ + count);
		}

		/// <summary>A fifth of the talents' bonus of a kind (0 sense, 1 charisma, 2 repair, 3 speed) times their levels.</summary>
		public int GetTalentBonusValue(int kind)
		{
			int value = 0;
			for(int i = 0;i < talents_.Size();i++)
			{
				game.Talent talent = (game.Talent)talents_.ElementAt(i);
				TalentData t = talent.talentData_;
				value += new int[] {t.bonusSense_, t.bonusCharisma_, t.bonusRepair_, t.bonusSpeed_}[kind] * talent.lv_;
			}
			return value / 5;
		}

		/// <summary>
		/// The change of clothes behind the curtain: the old outfit and the new one take turns every 4
		/// frames for 24 frames, then the new one stays.
		/// </summary>
		/// <summary>The face looking in a direction; old chooses the face before a change.</summary>
		public void DrawHead(Graphics g, int x, int y, int direction, bool old)
		{
			apdat_.DrawSeb(g, x, y, apdat_.resHead_.seb[SEB_HEAD_MOVE[direction]], apdat_.resHead_.img[GetHead(old)], 0);
		}

		public void DrawChangeCloth(Graphics g, int x, int y, int bodyLower, int bodyUpper, int head, int bodyLower2, int bodyUpper2, int head2, int hand, int direction, int type, int frame)
		{
			bool old = frame < 24 && (frame / 4) % 2 == 0;
			if(type != 1)
			{
				apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[SEB_BODY_LOWER_MOVE[direction]], apdat_.resBodyLower_.img[old ? bodyLower : bodyLower2], 0);
			}
			apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[(type == 1 ? SEB_BODY_MOVE_CLERK : SEB_BODY_UPPER_MOVE00)[direction]], apdat_.resBodyUpper_.img[old ? bodyUpper : bodyUpper2], 0);
			apdat_.DrawSeb(g, x, y, apdat_.resHead_.seb[SEB_HEAD_MOVE[direction]], apdat_.resHead_.img[old ? head : head2], 0);
		}

		/// <summary>Standing, in its job's outfit, looking down-left.</summary>
		public void Draw(Graphics g, int x, int y)
		{
			Draw(g, x, y, 2);
		}

		public void Draw(Graphics g, int x, int y, int direction)
		{
			Draw(g, GetHead(true), GetBodyUpper(true), GetBodyLower(true), x, y, direction);
		}

		/// <summary>Standing in the given face and clothes.</summary>
		public void Draw(Graphics g, int head, int bodyUpper, int bodyLower, int x, int y, int direction)
		{
			apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[SEB_BODY_LOWER_MOVE[direction]], apdat_.resBodyLower_.img[bodyLower], 0);
			apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[SEB_BODY_UPPER_MOVE00[direction]], apdat_.resBodyUpper_.img[bodyUpper], 0);
			apdat_.DrawSeb(g, x, y, apdat_.resHead_.seb[SEB_HEAD_MOVE[direction]], apdat_.resHead_.img[head], 0);
		}

		/// <summary>Walking on the spot: a step every 4 frames, the head bobbing.</summary>
		public void DrawMove(Graphics g, int head, int bodyUpper, int bodyLower, int x, int y, int direction, int frame)
		{
			int step = frame / 4;
			apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[SEB_BODY_LOWER_MOVE[direction]], apdat_.resBodyLower_.img[bodyLower], step % 4);
			apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[SEB_BODY_UPPER_MOVE00[direction]], apdat_.resBodyUpper_.img[bodyUpper], step % 4);
			apdat_.DrawSeb(g, x, y + step % 2, apdat_.resHead_.seb[SEB_HEAD_MOVE[direction]], apdat_.resHead_.img[head], 0);
		}

		/// <summary>The taste of the clientele: casual, grade, dandy, sexy.</summary>
		public int GetCasual()
		{
			return CLIENTELE_TASTE[clientele_][0];
		}

		public int GetGrade()
		{
			return CLIENTELE_TASTE[clientele_][1];
		}

		public int GetDandy()
		{
			return CLIENTELE_TASTE[clientele_][2];
		}

		public int GetSexy()
		{
			return CLIENTELE_TASTE[clientele_][3];
		}

		/// <summary>The index of the talent among the learned ones, -1 not learned.</summary>
		public int ExistTalent(TalentData talentData)
		{
			for(int i = 0;i < talents_.Size();i++)
			{
				if(((game.Talent)talents_.ElementAt(i)).talentData_ == talentData)
				{
					return i;
				}
			}
			return -1;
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

		/// <summary>A chip changed: rates everything again, the chip's fixture and cloth with the rest.</summary>
		public void UpdateCompatibilityChip(game.MapChip chip)
		{
			UpdateCompatibilityChip();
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
