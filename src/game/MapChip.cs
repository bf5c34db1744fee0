using bririlin.unity.util;
using java.io;
using java.util;

using data;
using main;

namespace game
{
	/// <summary>
	/// A slot of a shop floor. A slot has a fixed size in cells and an orientation (layout_ 0 or 1)
	/// and holds one fixture (model_), for a rack also the cloth it shows; layout_ 2 chips are
	/// aisles, walls, the entrance and the like and hold nothing. A slot larger than one cell is
	/// its top-left chip: the other chips it covers point to it through parent_ and carry the same
	/// size, layout and model but no state of their own.
	/// </summary>
	public class MapChip
	{
		public const int STATE_NORMAL = 0;
		/// <summary>A register ringing up a customer.</summary>
		public const int STATE_COUNTER = 6;
		public const int STATE_BUILD = 11;
		public const int STATE_DESTROY = 16;

		/// <summary>Steps a fixture takes to build when nobody finishes it sooner.</summary>
		public const int BUILD_FRAME = 60;
		/// <summary>Steps a fixture takes to be taken down.</summary>
		public const int DESTROY_FRAME = 30;
		/// <summary>Nominal register speed.</summary>
		public const float COUNTER_SPEED = 6f;
		/// <summary>orderType_: restocked by itself when low, or not.</summary>
		public const int ORDER_AUTO = 0, ORDER_STOP = 1;
		/// <summary>Steps an order takes to reach the warehouse.</summary>
		public const int ORDER_FRAME = 120;
		/// <summary>The expense account orders are paid from.</summary>
		public const int ACCOUNT_ORDER = 2;
		/// <summary>Each level of the cloth above 1 adds this percent to its popularity and appeal on a rack.</summary>
		public const int LV_BONUS_RATE = 20;

		public const int PARAM_POPULARITY = 0;
		public const int PARAM_APPEAL = 1;
		public const int PARAM_CASUAL = 2;
		public const int PARAM_GRADE = 3;
		public const int PARAM_DANDY = 4;
		public const int PARAM_SEXY = 5;

		public Map map_;
		/// <summary>Grid position: column and row of chips_.</summary>
		public int xi_, yi_;
		/// <summary>World position of the middle of the slot, for drawing and people.</summary>
		public int x_, y_;
		/// <summary>Slot size in cells.</summary>
		public int cellWidth_ = 1, cellHeight_ = 1;
		/// <summary>0 faces the next row, 1 faces the next column, 2 not buildable.</summary>
		public int layout_ = 2;
		/// <summary>Kind of place for racks (ChipModel.PLACE_TYPE_TEXT): 0 wall, 1 island, 2 window.</summary>
		public int placeType_;
		/// <summary>The top-left chip of the slot this chip is covered by, null for the top-left itself.</summary>
		public MapChip parent_;
		/// <summary>Route nodes where a person stands to use the chip.</summary>
		public RouteNode[] points_ = new RouteNode[0];
		/// <summary>One line of waiting people (Human) per point, head first.</summary>
		public Vector[] queues_ = new Vector[] { new Vector() };
		/// <summary>Clerks (Human) serving this register.</summary>
		public Vector clerks_ = new Vector();

		public ChipModel model_;
		public Cloth cloth_;
		/// <summary>Pieces on the rack, the most it holds, and pieces in stock behind it.</summary>
		public int itemCount_, capacity_, warehouse_;
		/// <summary>Sale price of one piece.</summary>
		public int price_;
		/// <summary>0 normal, 6 register ringing up, 11 being built, 16 being taken down.</summary>
		public int state_;
		public int lv_;
		public int frame_;
		/// <summary>Steps spent building, and steps left being taken down.</summary>
		public int buildFrame_, destroyFrame_;
		public float counterSpeed_ = COUNTER_SPEED;
		/// <summary>Register tally: the counts now and before the last sale, for the animation.</summary>
		public int salesCountCounter_, salesPreCountCounter_;
		public long salesMoneyCounter_, salesPreMoneyCounter_;
		/// <summary>
		/// Orders: ORDER_AUTO or ORDER_STOP; an automatic order of orderAutoCount_ pieces goes out when
		/// the stock falls to orderAutoCondition_; steps left (0 none) and pieces of the order on its
		/// way; the pieces of the last order made by hand.
		/// </summary>
		public int orderType_, orderAutoCondition_, orderAutoCount_, orderPeriod_, orderCount_, orderManualCount_;
		/// <summary>Pieces delivered since the rack was built.</summary>
		public int makeCount_;
		/// <summary>1 while the rack is being rebuilt for its cloth's next level.</summary>
		public int reinforcementCount_;
		/// <summary>Capacity, popularity, appeal and price before the rebuilding, null none.</summary>
		public int[] preParameter_;
		/// <summary>The cloth combination this rack forms with a neighbour, -1 none.</summary>
		public int combination_ = -1;
		/// <summary>Effect and balloon shown over the chip with the steps left, -1 none.</summary>
		public int effect_ = -1, effectFrame_;
		public int fukidashi_ = -1, fukidashiFrame_;
		/// <summary>Parameters by PARAM_*: [0] without item bonuses, [1] with them.</summary>
		public int[][] parameters_ = new int[][] { new int[6], new int[6] };
		/// <summary>Compatibility by clientele: [0] without item bonuses, [1] with them.</summary>
		public int[][] compatibility_ = new int[][] { new int[Character.CLIENTELE_TEXT.Length], new int[Character.CLIENTELE_TEXT.Length] };

		public MapChip(Map map, int xi, int yi)
		{
			this.map_ = map;
			this.xi_ = xi;
			this.yi_ = yi;
		}

		/// <summary>Sets the use points and makes one queue line per point.</summary>
		public void SetPoints(RouteNode[] points)
		{
			this.points_ = points;
			this.queues_ = new Vector[System.Math.Max(1, points.Length)];
			for (int i = 0; i < this.queues_.Length; i++)
			{
				this.queues_[i] = new Vector();
			}
		}

		/// <summary>The index of the node in points_, or -1.</summary>
		public int GetPointIndex(RouteNode node)
		{
			for (int i = 0; i < this.points_.Length; i++)
			{
				if (this.points_[i] == node)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>Puts a person at the end of the line of a point (an unknown point means line 0).</summary>
		public void InQueue(int pointIndex, Human h)
		{
			if (pointIndex < 0 || pointIndex >= this.queues_.Length)
			{
				pointIndex = 0;
			}
			this.DeQueue(h);
			this.queues_[pointIndex].AddElement(h);
		}

		/// <summary>Takes a person out of whichever line they stand in; a register rings up no more once its head leaves.</summary>
		public void DeQueue(Human h)
		{
			for (int i = 0; i < this.queues_.Length; i++)
			{
				if (this.state_ == STATE_COUNTER && this.queues_[i].IndexOf(h) == 0)
				{
					this.state_ = STATE_NORMAL;
				}
				this.queues_[i].RemoveElement(h);
			}
		}

		/// <summary>A built register (models 36 and 37).</summary>
		public bool IsCounter()
		{
			return this.model_ != null && (this.model_.id_ == 36 || this.model_.id_ == 37) && this.state_ != STATE_BUILD && this.state_ != STATE_DESTROY;
		}

		/// <summary>The person at position pos (0 = head) of line line, or null.</summary>
		public Human GetQueueHuman(int line, int pos)
		{
			if (line < 0 || line >= this.queues_.Length)
			{
				return null;
			}
			Vector queue = this.queues_[line];
			if (pos < 0 || pos >= queue.Size())
			{
				return null;
			}
			return (Human)queue.ElementAt(pos);
		}

		/// <summary>People waiting in all lines.</summary>
		public int GetQueueNum()
		{
			int count = 0;
			for (int i = 0; i < this.queues_.Length; i++)
			{
				count += this.queues_[i].Size();
			}
			return count;
		}

		/// <summary>
		/// Places a fixture (null removes it) and starts building it. The chip joins
		/// AppData.allEquipments_ while it holds a fixture.
		/// </summary>
		public void SetEquipment(ChipModel m)
		{
			if (this.model_ != null)
			{
				this.model_.refCount_--;
			}
			if (m != null)
			{
				m.refCount_++;
			}
			this.model_ = m;
			this.ForCovered(m);
			AppData apdat = AppData.GetInstance();
			this.frame_ = 0;
			this.buildFrame_ = 0;
			this.destroyFrame_ = 0;
			this.lv_ = 0;
			this.makeCount_ = 0;
			this.reinforcementCount_ = 0;
			this.preParameter_ = null;
			this.combination_ = -1;
			this.counterSpeed_ = COUNTER_SPEED;
			this.salesCountCounter_ = 0;
			this.salesPreCountCounter_ = 0;
			this.salesMoneyCounter_ = 0;
			this.salesPreMoneyCounter_ = 0;
			if (m == null)
			{
				this.state_ = STATE_NORMAL;
				this.capacity_ = 0;
				if (apdat != null && apdat.allEquipments_ != null)
				{
					apdat.allEquipments_.RemoveElement(this);
				}
			}
			else
			{
				this.state_ = STATE_BUILD;
				this.capacity_ = m.capacity_;
				if (apdat != null && apdat.allEquipments_ != null && apdat.allEquipments_.IndexOf(this) < 0)
				{
					apdat.allEquipments_.AddElement(this);
				}
			}
			this.UpdateParameters();
		}

		/// <summary>Gives the chips covered by this slot the same model.</summary>
		private void ForCovered(ChipModel m)
		{
			if (this.map_ == null || this.map_.chips_ == null)
			{
				return;
			}
			for (int dy = 0; dy < this.cellHeight_; dy++)
			{
				for (int dx = 0; dx < this.cellWidth_; dx++)
				{
					int y = this.yi_ + dy;
					int x = this.xi_ + dx;
					if (y < this.map_.chips_.Length && x < this.map_.chips_[y].Length)
					{
						MapChip chip = this.map_.chips_[y][x];
						if (chip.parent_ == this)
						{
							chip.model_ = m;
						}
					}
				}
			}
		}

		public void SetPrice(int price)
		{
			this.price_ = price;
		}

		/// <summary>
		/// Works out the parameters from the fixture, the cloth on a rack and their item bonuses.
		/// Popularity and appeal add the fixture's and the cloth's, which grows with its level as
		/// the rack's capacity does; the style (casual, grade, dandy, sexy) is the cloth's on a
		/// rack that shows one and the fixture's otherwise.
		/// Compatibility with a clientele is how close the style is to its taste
		/// (Character.CLIENTELE_TASTE), plus the item bonuses.
		/// </summary>
		public void UpdateParameters()
		{
			for (int b = 0; b < 2; b++)
			{
				System.Array.Clear(this.parameters_[b], 0, this.parameters_[b].Length);
				System.Array.Clear(this.compatibility_[b], 0, this.compatibility_[b].Length);
			}
			if (this.model_ == null)
			{
				return;
			}
			ChipModel m = this.model_;
			int[] values = new int[] { m.popularity_, m.appeal_, m.casual_, m.grade_, m.dandy_, m.sexy_ };
			int[] bonus = new int[] { m.itemBonusPopularity_, m.itemBonusAppeal_, m.itemBonusCasual_, m.itemBonusGrade_, m.itemBonusDandy_, m.itemBonusSexy_ };
			Cloth c = (m.buildCategory_ == 0) ? this.cloth_ : null;
			if (c != null)
			{
				this.capacity_ = m.capacity_ * (100 + (c.lv_ - 1) * LV_BONUS_RATE) / 100;
				values[PARAM_POPULARITY] += c.popularity_ * (100 + (c.lv_ - 1) * LV_BONUS_RATE) / 100;
				values[PARAM_APPEAL] += c.appeal_ * (100 + (c.lv_ - 1) * LV_BONUS_RATE) / 100;
				values[PARAM_CASUAL] = c.casual_;
				values[PARAM_GRADE] = c.grade_;
				values[PARAM_DANDY] = c.dandy_;
				values[PARAM_SEXY] = c.sexy_;
				bonus[PARAM_POPULARITY] += c.itemBonusPopularity_;
				bonus[PARAM_APPEAL] += c.itemBonusAppeal_;
				bonus[PARAM_CASUAL] += c.itemBonusCasual_;
				bonus[PARAM_GRADE] += c.itemBonusGrade_;
				bonus[PARAM_DANDY] += c.itemBonusDandy_;
				bonus[PARAM_SEXY] += c.itemBonusSexy_;
			}
			for (int i = 0; i < values.Length; i++)
			{
				this.parameters_[0][i] = values[i];
				this.parameters_[1][i] = System.Math.Max(0, values[i] + bonus[i]);
			}
			for (int b = 0; b < 2; b++)
			{
				for (int k = 0; k < this.compatibility_[b].Length; k++)
				{
					int value = Taste(this.parameters_[b], Character.CLIENTELE_TASTE[k]);
					if (b == 1)
					{
						value += m.itemBonusCompatibility_[k];
						if (c != null)
						{
							value += c.itemBonusCompatibility_[k];
						}
					}
					this.compatibility_[b][k] = System.Math.Max(0, value);
				}
			}
		}

		/// <summary>100 minus the mean distance of the style from the taste; 0 for no style.</summary>
		private static int Taste(int[] parameters, int[] taste)
		{
			int sum = 0;
			int distance = 0;
			for (int i = 0; i < 4; i++)
			{
				sum += parameters[PARAM_CASUAL + i];
				distance += System.Math.Abs(parameters[PARAM_CASUAL + i] - taste[i]);
			}
			if (sum == 0)
			{
				return 0;
			}
			return System.Math.Max(0, 100 - distance / 4);
		}

		/// <summary>Appeal, with item bonuses when bonus is true.</summary>
		public int GetAppeal(bool bonus)
		{
			return this.parameters_[bonus ? 1 : 0][PARAM_APPEAL];
		}

		public int GetPopularity(bool bonus)
		{
			return this.parameters_[bonus ? 1 : 0][PARAM_POPULARITY];
		}

		public int GetCasual()
		{
			return this.parameters_[1][PARAM_CASUAL];
		}

		public int GetGrade()
		{
			return this.parameters_[1][PARAM_GRADE];
		}

		public int GetDandy()
		{
			return this.parameters_[1][PARAM_DANDY];
		}

		public int GetSexy()
		{
			return this.parameters_[1][PARAM_SEXY];
		}

		/// <summary>Compatibility with a clientele (0-7), with item bonuses when bonus is true.</summary>
		public int GetCompatibility(int clientele, bool bonus)
		{
			return this.compatibility_[bonus ? 1 : 0][clientele];
		}

		/// <summary>Sale price of one piece, with the price bonuses of the fixture and cloth when bonus is true.</summary>
		public int GetPrice(bool bonus)
		{
			int price = this.price_;
			if (bonus && this.model_ != null)
			{
				price += this.model_.itemBonusPrice_;
				if (this.cloth_ != null)
				{
					price += this.cloth_.itemBonusPrice_;
				}
			}
			return System.Math.Max(0, price);
		}

		/// <summary>Takes pieces off the rack (never below 0).</summary>
		public void SubItemCount(int n)
		{
			this.itemCount_ -= n;
			if (this.itemCount_ < 0)
			{
				this.itemCount_ = 0;
			}
		}

		/// <summary>Books one sale of the amount on the register tally.</summary>
		public void UpdateSales(int amount)
		{
			this.salesPreCountCounter_ = this.salesCountCounter_;
			this.salesPreMoneyCounter_ = this.salesMoneyCounter_;
			this.salesCountCounter_++;
			this.salesMoneyCounter_ += amount;
		}

		/// <summary>
		/// Finishes building; a rebuilt rack's cloth goes up a level. The announcement (announce
		/// true) is AppData's popup, shown by the caller; the chip only leaves the building state.
		/// </summary>
		public void BuildEnd(bool announce)
		{
			if (this.state_ == STATE_BUILD)
			{
				this.state_ = STATE_NORMAL;
				if (this.reinforcementCount_ > 0 && this.cloth_ != null && this.cloth_.lv_ < 5)
				{
					this.cloth_.lv_++;
					form.SubForm.PushBuildRack(this);
				}
			}
			this.buildFrame_ = BUILD_FRAME;
			this.frame_ = 0;
			this.UpdateParameters();
		}

		public bool IsBuildFinish()
		{
			return this.state_ != STATE_BUILD;
		}

		/// <summary>Starts taking the fixture down; UpdateDestroy removes it after DESTROY_FRAME steps.</summary>
		public void StartDestroy()
		{
			this.state_ = STATE_DESTROY;
			this.destroyFrame_ = DESTROY_FRAME;
		}

		/// <summary>
		/// Removes the fixture and its cloth: the chip leaves allEquipments_ and order_, its lines
		/// are emptied and the stock is gone.
		/// </summary>
		public void Destroy()
		{
			AppData apdat = AppData.GetInstance();
			bool rack = this.cloth_ != null;
			if (rack)
			{
				this.cloth_.DownRefCount();
				this.cloth_ = null;
			}
			if (apdat != null && apdat.order_ != null)
			{
				apdat.order_.RemoveElement(this);
			}
			for (int i = 0; i < this.queues_.Length; i++)
			{
				this.queues_[i].RemoveAllElements();
			}
			this.clerks_.RemoveAllElements();
			this.itemCount_ = 0;
			this.warehouse_ = 0;
			this.price_ = 0;
			this.orderType_ = 0;
			this.orderAutoCondition_ = 0;
			this.orderAutoCount_ = 0;
			this.orderPeriod_ = 0;
			this.orderCount_ = 0;
			this.orderManualCount_ = 0;
			this.SetEquipment(null);
			// The neighbours may have lost their combination with this rack.
			if (rack && this.map_ != null)
			{
				this.map_.UpdateClothCombination(false);
			}
		}

		/// <summary>One simulation step: building, taking down, effect and balloon.</summary>
		public void Update()
		{
			this.frame_++;
			if (this.state_ == STATE_BUILD && this.model_ != null)
			{
				this.buildFrame_++;
				if (this.buildFrame_ >= BUILD_FRAME)
				{
					this.BuildEnd(true);
				}
			}
			this.UpdateOrder();
			this.UpdateEffect(false);
			this.UpdateFukidashi();
			this.UpdateDestroy();
		}

		/// <summary>An order on its way reaches the warehouse; a rack on ORDER_AUTO orders when its stock is low.</summary>
		private void UpdateOrder()
		{
			if (this.orderPeriod_ > 0)
			{
				if (--this.orderPeriod_ == 0)
				{
					this.warehouse_ += this.orderCount_;
					this.makeCount_ += this.orderCount_;
					this.orderCount_ = 0;
					AppData.GetInstance().order_.RemoveElement(this);
				}
			}
			else if (this.orderType_ == ORDER_AUTO && this.orderAutoCount_ > 0 && Map.IsRack(this) && this.IsBuildFinish()
				&& this.cloth_.IsManufacturing() && this.itemCount_ + this.warehouse_ <= this.orderAutoCondition_)
			{
				this.Order(this.orderAutoCount_);
			}
		}

		/// <summary>Orders count pieces of the cloth at its prime cost; returns the price, 0 when the money is short.</summary>
		private int Order(int count)
		{
			AppData apdat = AppData.GetInstance();
			int price = count * this.cloth_.GetPrimeCost();
			if (apdat.save_.lngs[0] < price)
			{
				return 0;
			}
			apdat.SubMoney(ACCOUNT_ORDER, price);
			if (this.orderPeriod_ == 0)
			{
				this.orderPeriod_ = ORDER_FRAME;
				apdat.order_.AddElement(this);
			}
			this.orderCount_ += count;
			return price;
		}

		/// <summary>Orders count pieces now; returns the price paid, 0 when the money is short.</summary>
		public int SetOrderManual(int count)
		{
			int price = this.Order(count);
			if (price > 0)
			{
				this.orderManualCount_ = count;
			}
			return price;
		}

		/// <summary>Restocks by itself: count pieces when the stock falls to condition.</summary>
		public void SetOrderAuto(int count, int condition)
		{
			this.orderType_ = ORDER_AUTO;
			this.orderAutoCount_ = count;
			this.orderAutoCondition_ = condition;
		}

		/// <summary>No more automatic orders; one on its way still comes.</summary>
		public void StopOrder()
		{
			this.orderType_ = ORDER_STOP;
		}

		/// <summary>Forgets the order settings and the order on its way.</summary>
		public void ResetOrder()
		{
			this.orderType_ = ORDER_AUTO;
			this.orderAutoCondition_ = 0;
			this.orderAutoCount_ = 0;
			this.orderPeriod_ = 0;
			this.orderCount_ = 0;
			this.orderManualCount_ = 0;
			AppData.GetInstance().order_.RemoveElement(this);
		}

		public void ChangeState(int state)
		{
			this.state_ = state;
			this.frame_ = 0;
		}

		/// <summary>Forgets the combination the rack forms; Map.UpdateClothCombination finds them again.</summary>
		public void DeleteClothCombination()
		{
			this.combination_ = -1;
		}

		/// <summary>The clerk of the chip's floor nearest to it, only one in the shop when inShop; null none.</summary>
		public Human GetNearClerk(bool inShop)
		{
			Human near = null;
			float best = float.MaxValue;
			foreach (Human clerk in AppData.GetInstance().clerks_[this.map_.floor_])
			{
				float dx = clerk.x_ - this.x_;
				float dy = clerk.y_ - this.y_;
				if (clerk.dismissal_ || (inShop && !clerk.inShop_) || dx * dx + dy * dy >= best)
				{
					continue;
				}
				best = dx * dx + dy * dy;
				near = clerk;
			}
			return near;
		}

		/// <summary>Everyone lining up at or heading for the chip looks for somewhere else to go.</summary>
		public void EscapeHuman()
		{
			Vector humans = AppData.GetInstance().allHumans_;
			for (int i = 0; i < humans.Size(); i++)
			{
				Human h = (Human)humans.ElementAt(i);
				if (h.dstChip_ != this)
				{
					continue;
				}
				this.DeQueue(h);
				h.CancelMoveRoute();
				h.ClearScript();
				h.dstChip_ = null;
				h.ChangeState(0);
				h.AddScript(3);
			}
		}

		/// <summary>Starts rebuilding the rack: its pieces go back to the warehouse and it is built again.</summary>
		public void RemakeRack()
		{
			this.warehouse_ += this.itemCount_;
			this.itemCount_ = 0;
			this.state_ = STATE_BUILD;
			this.buildFrame_ = 0;
			this.frame_ = 0;
		}

		/// <summary>Clears the register tally of the old build.</summary>
		public void ResetBonus()
		{
			this.salesCountCounter_ = 0;
			this.salesPreCountCounter_ = 0;
			this.salesMoneyCounter_ = 0;
			this.salesPreMoneyCounter_ = 0;
		}

		/// <summary>Counts the effect down; clear ends it at once.</summary>
		public void UpdateEffect(bool clear)
		{
			if (this.effect_ < 0)
			{
				return;
			}
			this.effectFrame_--;
			if (clear || this.effectFrame_ <= 0)
			{
				this.effect_ = -1;
				this.effectFrame_ = 0;
			}
		}

		public void UpdateFukidashi()
		{
			if (this.fukidashi_ < 0)
			{
				return;
			}
			this.fukidashiFrame_--;
			if (this.fukidashiFrame_ <= 0)
			{
				this.fukidashi_ = -1;
				this.fukidashiFrame_ = 0;
			}
		}

		public void UpdateDestroy()
		{
			if (this.state_ != STATE_DESTROY)
			{
				return;
			}
			this.destroyFrame_--;
			if (this.destroyFrame_ <= 0)
			{
				this.Destroy();
			}
		}

		/// <summary>
		/// Writes the chip's state: model id (-1 none), then for a fixture its cloth id (-1 none),
		/// stock, price, state, level, frames, register speed and tally, orders, combination and the rebuilding.
		/// </summary>
		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, (this.model_ != null) ? this.model_.id_ : -1);
			if (this.model_ == null)
			{
				return;
			}
			StreamUtil.WriteInt(bytes, (this.cloth_ != null) ? this.cloth_.id_ : -1);
			StreamUtil.WriteInt(bytes, this.itemCount_);
			StreamUtil.WriteInt(bytes, this.capacity_);
			StreamUtil.WriteInt(bytes, this.warehouse_);
			StreamUtil.WriteInt(bytes, this.price_);
			StreamUtil.WriteInt(bytes, this.state_);
			StreamUtil.WriteInt(bytes, this.lv_);
			StreamUtil.WriteInt(bytes, this.frame_);
			StreamUtil.WriteInt(bytes, this.buildFrame_);
			StreamUtil.WriteInt(bytes, this.destroyFrame_);
			StreamUtil.WriteInt(bytes, (int)(this.counterSpeed_ * 100));
			StreamUtil.WriteInt(bytes, this.salesCountCounter_);
			StreamUtil.WriteInt(bytes, this.salesPreCountCounter_);
			StreamUtil.WriteLong(bytes, this.salesMoneyCounter_);
			StreamUtil.WriteLong(bytes, this.salesPreMoneyCounter_);
			StreamUtil.WriteInt(bytes, this.orderType_);
			StreamUtil.WriteInt(bytes, this.orderAutoCondition_);
			StreamUtil.WriteInt(bytes, this.orderAutoCount_);
			StreamUtil.WriteInt(bytes, this.orderPeriod_);
			StreamUtil.WriteInt(bytes, this.orderCount_);
			StreamUtil.WriteInt(bytes, this.orderManualCount_);
			StreamUtil.WriteInt(bytes, this.combination_);
			StreamUtil.WriteInt(bytes, this.makeCount_);
			StreamUtil.WriteInt(bytes, this.reinforcementCount_);
			StreamUtil.WriteInt(bytes, (this.preParameter_ != null) ? this.preParameter_.Length : -1);
			for (int i = 0; this.preParameter_ != null && i < this.preParameter_.Length; i++)
			{
				StreamUtil.WriteInt(bytes, this.preParameter_[i]);
			}
		}

		/// <summary>
		/// Reads what Serialize wrote into this (empty) chip. Model and cloth ids are resolved
		/// through AppData.models_ / clothes_; the cloth's refCount_ is left alone, as the cloth
		/// keeps its own count.
		/// </summary>
		public void Deserialize(ByteArrayInputStream bytes)
		{
			AppData apdat = AppData.GetInstance();
			int model = StreamUtil.ReadInt(bytes);
			if (model < 0)
			{
				return;
			}
			this.SetEquipment(apdat.models_[model]);
			int cloth = StreamUtil.ReadInt(bytes);
			this.cloth_ = (cloth >= 0) ? apdat.clothes_[cloth] : null;
			this.itemCount_ = StreamUtil.ReadInt(bytes);
			this.capacity_ = StreamUtil.ReadInt(bytes);
			this.warehouse_ = StreamUtil.ReadInt(bytes);
			this.price_ = StreamUtil.ReadInt(bytes);
			this.state_ = StreamUtil.ReadInt(bytes);
			this.lv_ = StreamUtil.ReadInt(bytes);
			this.frame_ = StreamUtil.ReadInt(bytes);
			this.buildFrame_ = StreamUtil.ReadInt(bytes);
			this.destroyFrame_ = StreamUtil.ReadInt(bytes);
			this.counterSpeed_ = StreamUtil.ReadInt(bytes) / 100f;
			this.salesCountCounter_ = StreamUtil.ReadInt(bytes);
			this.salesPreCountCounter_ = StreamUtil.ReadInt(bytes);
			this.salesMoneyCounter_ = StreamUtil.ReadLong(bytes);
			this.salesPreMoneyCounter_ = StreamUtil.ReadLong(bytes);
			this.orderType_ = StreamUtil.ReadInt(bytes);
			this.orderAutoCondition_ = StreamUtil.ReadInt(bytes);
			this.orderAutoCount_ = StreamUtil.ReadInt(bytes);
			this.orderPeriod_ = StreamUtil.ReadInt(bytes);
			this.orderCount_ = StreamUtil.ReadInt(bytes);
			this.orderManualCount_ = StreamUtil.ReadInt(bytes);
			this.combination_ = StreamUtil.ReadInt(bytes);
			this.makeCount_ = StreamUtil.ReadInt(bytes);
			this.reinforcementCount_ = StreamUtil.ReadInt(bytes);
			int pre = StreamUtil.ReadInt(bytes);
			this.preParameter_ = (pre >= 0) ? new int[pre] : null;
			for (int i = 0; i < pre; i++)
			{
				this.preParameter_[i] = StreamUtil.ReadInt(bytes);
			}
			this.UpdateParameters();
		}
	}
}
