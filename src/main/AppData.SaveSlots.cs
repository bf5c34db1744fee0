/*
 * Starts a new game in a save slot, and writes the running game into a slot. NewGame refuses a
 * name with a banned word and resets save_ to the defaults. It then applies per-object values from
 * the binary blocks of the system save sysSave_, staffs one clerk, and lays out and stocks the
 * first floor. It ends by recomputing events, economy, weather and rankings. SaveGame copies live
 * fields into save_ and serializes each table into its own save_.bins block. It then writes the
 * whole save_ as one record and updates that slot's summary in sysSave_.
 */
using game;
using bririlin.common.cfg;
using bririlin.unity.io;
using bririlin.unity.util;
using data;
using java.util;
using java.io;
using java.lang;
namespace main
{
	public partial class AppData
	{
		/// <summary>
		/// Returns false, with no state changed, when the name holds a banned word; otherwise sets
		/// up the whole game and returns true.
		/// </summary>
		public bool NewGame(int slot, string name)
		{
			StreamingData streamingData = StreamingData.GetInstance();
			if(streamingData.CheckIfHaveBanWord(name))
			{
				return false;
			}
			
			// InitGame runs first; save_ is then replaced by a Property built from the default
			// tables, so the new game's save values start from those defaults.
			this.InitGame();
			AppData.currentSaveSlot_ = slot;
			// The chosen slot is also kept in sysSave_.ints[11], alongside the module's
			// currentSaveSlot_.
			this.sysSave_.ints[11] = slot;
			this.save_ = new bririlin.unity.util.Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
			this.save_.strs[0] = name;
			// The starting money from the defaults (lngs[0]) becomes the money high score, with
			// strs[0] of sysSave_ naming the holder, only when it beats the stored score.
			if(this.save_.lngs[0] > this.GetMoneyHighScore())
			{
				this.sysSave_.strs[0] = this.save_.strs[0];
				this.SetMoneyHighScore(this.save_.lngs[0]);
			}
			// Day 1, and ints[7] is the time in seconds of the day (GetTime reads it): 30600 /
			// 3600 = 8.5, so the game starts at 8:30.
			this.save_.ints[6] = 1;
			this.save_.ints[7] = 30600;
			// Each of sysSave_.ints 13-15 replaces save ints 37-39 only when positive; zero keeps
			// the default.
			if(this.sysSave_.ints[13] > 0)
			{
				this.save_.ints[37] = this.sysSave_.ints[13];
			}
			if(this.sysSave_.ints[14] > 0)
			{
				this.save_.ints[38] = this.sysSave_.ints[14];
			}
			if(this.sysSave_.ints[15] > 0)
			{
				this.save_.ints[39] = this.sysSave_.ints[15];
			}
			// Character block: an int count, then per character an int id, four shorts (repair,
			// charisma, sense and speed bonuses), a byte talent count and a byte id and byte level
			// per talent. An empty array skips the block; each id must be a valid index of
			// characters_.
			if(this.sysSave_.bins[0].Length > 0)
			{		
				ByteArrayInputStream bytes = new ByteArrayInputStream(this.sysSave_.bins[0]);
				for(int length = StreamUtil.ReadInt(bytes), i = 0;i < length;i++)
				{	
					int id = StreamUtil.ReadInt(bytes);
					Character character = this.characters_[id];
					character.itemBonusRepair_ = StreamUtil.ReadShort(bytes);
					character.itemBonusCharisma_ = StreamUtil.ReadShort(bytes);
					character.itemBonusSense_ = StreamUtil.ReadShort(bytes);
					character.itemBonusSpeed_ = StreamUtil.ReadShort(bytes);
					for(int talentCount = StreamUtil.ReadByte(bytes), k = 0;k < talentCount;k++)
					{	
						int talentId = StreamUtil.ReadByte(bytes);
						int lv = StreamUtil.ReadByte(bytes);
						game.Talent talent = null;
						bool hasTalent = false;
						// Looks for a talent the character already has with this id; only when
						// none matches is a new one added, so the read level never doubles a
						// talent.
						for(int l = 0;l < character.talents_.Size();l++)
						{
							talent = (game.Talent)character.talents_.ElementAt(l);
							if(talent.talentData_.id_ == talentId)
							{
								hasTalent = true;
								break;
							}
						}
						if(!hasTalent)
						{
							talent = character.AddTalent(this.talents_[talentId]);
						}
						talent.lv_ = lv;
					}
					// Recomputes the character's parameters once its bonuses and talent levels are
					// all set.
					character.UpdateParameter();
				}
				bytes.Close();
			}
			// Model block: an int count, then per model an int id, an int price bonus, six shorts
			// and a byte count of compatibility shorts. Those shorts fill itemBonusCompatibility_
			// from index 0, so the count must not exceed that array's length.
			if(this.sysSave_.bins[3].Length > 0)
			{		
				ByteArrayInputStream modelBytes = new ByteArrayInputStream(this.sysSave_.bins[3]);
				for(int modelCount = StreamUtil.ReadInt(modelBytes), m = 0;m < modelCount;m++)
				{	
					int modelId = StreamUtil.ReadInt(modelBytes);
					this.models_[modelId].itemBonusPrice_ = StreamUtil.ReadInt(modelBytes);
					this.models_[modelId].itemBonusPopularity_ = StreamUtil.ReadShort(modelBytes);
					this.models_[modelId].itemBonusAppeal_ = StreamUtil.ReadShort(modelBytes);
					this.models_[modelId].itemBonusCasual_ = StreamUtil.ReadShort(modelBytes);
					this.models_[modelId].itemBonusGrade_ = StreamUtil.ReadShort(modelBytes);
					this.models_[modelId].itemBonusDandy_ = StreamUtil.ReadShort(modelBytes);
					this.models_[modelId].itemBonusSexy_ = StreamUtil.ReadShort(modelBytes);
					for(int compatibilityCount = StreamUtil.ReadByte(modelBytes), n = 0;n < compatibilityCount;n++)
					{	
						this.models_[modelId].itemBonusCompatibility_[n] = StreamUtil.ReadShort(modelBytes);
					}
				}
				modelBytes.Close();
			}
			// Cloth block: as the model block, but with a byte level read between the id and the
			// price bonus.
			if(this.sysSave_.bins[2].Length > 0)
			{
				ByteArrayInputStream clothBytes = new ByteArrayInputStream(this.sysSave_.bins[2]);
				for(int clothCount = StreamUtil.ReadInt(clothBytes), entry = 0;entry < clothCount;entry++)
				{	
					int clothId = StreamUtil.ReadInt(clothBytes);
					this.clothes_[clothId].lv_ = StreamUtil.ReadByte(clothBytes);
					this.clothes_[clothId].itemBonusPrice_ = StreamUtil.ReadInt(clothBytes);
					this.clothes_[clothId].itemBonusPopularity_ = StreamUtil.ReadShort(clothBytes);
					this.clothes_[clothId].itemBonusAppeal_ = StreamUtil.ReadShort(clothBytes);
					this.clothes_[clothId].itemBonusCasual_ = StreamUtil.ReadShort(clothBytes);
					this.clothes_[clothId].itemBonusGrade_ = StreamUtil.ReadShort(clothBytes);
					this.clothes_[clothId].itemBonusDandy_ = StreamUtil.ReadShort(clothBytes);
					this.clothes_[clothId].itemBonusSexy_ = StreamUtil.ReadShort(clothBytes);
					for(int compatibilityCount = StreamUtil.ReadByte(clothBytes), compatibilityIndex = 0;compatibilityIndex < compatibilityCount;compatibilityIndex++)
					{	
						this.clothes_[clothId].itemBonusCompatibility_[compatibilityIndex] = StreamUtil.ReadShort(clothBytes);
					}
				}
				clothBytes.Close();
			}
			// Maker block: an int count, then per maker an int id, a byte friendship and, in
			// longer blocks, an int sales count.
			if(this.sysSave_.bins[1].Length > 0)
			{
				ByteArrayInputStream makerBytes = new ByteArrayInputStream(this.sysSave_.bins[1]);
				int makerCount = StreamUtil.ReadInt(makerBytes);
				// The block's length without sales, at 4 bytes an int and 1 a byte. For 3 makers:
				// 4 + 15 = 19 bytes. Only a longer array (31 bytes with sales) makes each entry
				// read its sales count too.
				int sizeWithoutSales = 4 + makerCount * 5;
				if(Config.PRINT)
				{
					Log.Info(this.sysSave_.bins[1].Length + "\t" + sizeWithoutSales, null);
				}
				for(int entry = 0;entry < makerCount;entry++)
				{		
					int makerId = StreamUtil.ReadInt(makerBytes);
					int friendship = StreamUtil.ReadByte(makerBytes);
					this.makers_[makerId].friendship_ = friendship;
					if(this.sysSave_.bins[1].Length > sizeWithoutSales)
					{
						int salesCount = StreamUtil.ReadInt(makerBytes);
						this.makers_[makerId].salesCount_ = salesCount;
					}
				}
				makerBytes.Close();
			}
			// Jobs, trophies and combinations share one layout: an int count, then per entry an
			// int id and a boolean that sets visible_.
			if(this.sysSave_.bins[4].Length > 0)
			{		
				ByteArrayInputStream jobBytes = new ByteArrayInputStream(this.sysSave_.bins[4]);
				for(int jobCount = StreamUtil.ReadInt(jobBytes), entry = 0;entry < jobCount;entry++)
				{	
					int jobId = StreamUtil.ReadInt(jobBytes);
					this.jobs_[jobId].visible_ = StreamUtil.ReadBoolean(jobBytes);
				}
				jobBytes.Close();
			}
			if(this.sysSave_.bins[5].Length > 0)
			{		
				ByteArrayInputStream trophyBytes = new ByteArrayInputStream(this.sysSave_.bins[5]);
				for(int trophyCount = StreamUtil.ReadInt(trophyBytes), entry = 0;entry < trophyCount;entry++)
				{	
					int trophyId = StreamUtil.ReadInt(trophyBytes);
					this.trophies_[trophyId].visible_ = StreamUtil.ReadBoolean(trophyBytes);
				}
				trophyBytes.Close();
			}
			if(this.sysSave_.bins[6].Length > 0)
			{
				ByteArrayInputStream combinationBytes = new ByteArrayInputStream(this.sysSave_.bins[6]);
				for(int combinationCount = StreamUtil.ReadInt(combinationBytes), entry = 0;entry < combinationCount;entry++)
				{	
					int combinationId = StreamUtil.ReadInt(combinationBytes);
					this.combinations_[combinationId].visible_ = StreamUtil.ReadBoolean(combinationBytes);
				}
				combinationBytes.Close();
			}
			// Clerk group 1 becomes a single new Human, given characters_[3] and employed with
			// EmployClerk(1).
			this.clerks_[1] = new game.Human[1];
			for(int clerkIndex = 0;clerkIndex < this.clerks_[1].Length;clerkIndex++)
			{
				game.Human clerk = new game.Human();
				this.clerks_[1][clerkIndex] = clerk;
			}
			this.clerks_[1][0].SetCharacter(this.characters_[3]);
			this.clerks_[1][0].EmployClerk(1);
			
			// allHumans_ is rebuilt in a fixed order: cleaners, passers, then each clerk group in
			// turn. SaveGame writes the humans in this order.
			this.allHumans_ = new Vector();
			for(int cleanerIndex = 0;cleanerIndex < this.cleaners_.Length;cleanerIndex++)
			{
				this.AddHuman(this.cleaners_[cleanerIndex]);
			}
			for(int passerIndex = 0;passerIndex < this.passers_.Length;passerIndex++)
			{
				this.AddHuman(this.passers_[passerIndex]);
			}
			for(int group = 0;group < this.clerks_.Length;group++)
			{
				for(int clerkIndex = 0;clerkIndex < this.clerks_[group].Length;clerkIndex++)
				{
					this.AddHuman(this.clerks_[group][clerkIndex]);
				}
			}
			
			// Only floor 1 is initialised, enabled and given an entrance here. Floor 2 just has
			// its floor type changed.
			map_[1].Init(0);
			map_[1].enable_ = true;
			map_[1].AddEntrance();
			map_[2].ChangeFloorType(1);
			
			// Scans floor 1 row by row, left to right, for the first two 1x1 chips whose layout_
			// is not 2. Both breaks stop the scan once two are found, and the code after it needs
			// both to exist.
			game.MapChip[] array = new game.MapChip[2];
			int pickedCount = 0;
			for(int y = 0;y < map_[1].chips_.Length;y++)
			{
				for(int x = 0;x < map_[1].chips_[y].Length;x++)
				{
					game.MapChip mapChip = map_[1].chips_[y][x];
					if(mapChip.layout_ != 2)
					{
						if(mapChip.cellWidth_ == 1 && mapChip.cellHeight_ == 1)
						{
							array[pickedCount] = mapChip;
							pickedCount++;
							if(pickedCount == array.Length)
							{
								break;
							}
						}
					}
				}
				if(pickedCount == array.Length)
				{
					break;
				}
			}
			// The two found chips get models 34 and 35. Model 37, which counters_ counts as a
			// register, goes to row 4, column 7, since chips_ is indexed [y][x].
			array[0].SetEquipment(this.models_[34]);
			array[1].SetEquipment(this.models_[35]);
			map_[1].chips_[4][7].SetEquipment(this.models_[37]);
			// The shop starts closed. The clerk averages are worked out only after the clerk has
			// been employed.
			this.openShop_ = false;
			this.UpdateClerkParamAverage();
			// Stocks each picked chip the same way: cloth 0 on the first and cloth 6 on the
			// second. Each cloth's reference and make counts go up and the price is set to the
			// cloth's price before UpdateParameters.
			array[0].cloth_ = this.clothes_[0];
			array[0].cloth_.UpRefCount();
			array[0].SetPrice(this.clothes_[0].price_);
			this.clothes_[0].UpMakeCount();
			array[0].UpdateParameters();
			// Stock is 20 capped to capacity_, then halved. With capacity_ 16: 20 → 16 → 8. With
			// capacity_ 30: 20 → 10.
			array[0].itemCount_ = 20;
			if(array[0].itemCount_ > array[0].capacity_)
			{
				array[0].itemCount_ = array[0].capacity_;
			}
			array[0].itemCount_ = array[0].itemCount_ / 2;
			array[0].warehouse_ = 30;
			array[1].cloth_ = this.clothes_[6];
			array[1].cloth_.UpRefCount();
			array[1].SetPrice(this.clothes_[6].price_);
			this.clothes_[6].UpMakeCount();
			array[1].UpdateParameters();
			array[1].itemCount_ = 20;
			if(array[1].itemCount_ > array[1].capacity_)
			{
				array[1].itemCount_ = array[1].capacity_;
			}
			array[1].itemCount_ = array[1].itemCount_ / 2;
			array[1].warehouse_ = 30;
			// BuildEnd(false) runs for the three placed fixtures only after they are stocked.
			array[0].BuildEnd(false);
			array[1].BuildEnd(false);
			map_[1].chips_[4][7].BuildEnd(false);
			// Cloth combinations are worked out only for enabled floors.
			for(int floor = 0;floor < this.map_.Length;floor++)
			{
				if(this.map_[floor].enable_)
				{
					this.map_[floor].UpdateClothCombination(false);
				}
			}
			// Fresh zeroed run counts, so CheckAlreadyEvent finds no event run yet, and no delayed
			// script waits.
			this.eventNum_ = new int[this.eventData_.Length];
			this.eventNumSystem_ = new int[this.eventDataSystem_.Length];
			this.delayEvents_ = new Vector();
			this.UpdateTalentBonus();
			this.UpdateVistorList(false);
			// Each character's chip compatibility is refreshed after the layout and stock are in
			// place.
			for(int characterIndex = 0;characterIndex < this.characters_.Length;characterIndex++)
			{
				this.characters_[characterIndex].UpdateCompatibilityChip();
			}
			// Economy and weather tables are built first, then applied for the month in
			// save_.ints[5], which GetWeather also uses as its index.
			this.InitializeEconomy(true);
			this.InitializeWeather(true);
			this.UpdateEconomy(this.save_.ints[5]);
			this.UpdateWeather(this.save_.ints[5]);
			this.UpdateMakerRanking(0);
			// The high score is checked again after setup; this time the holder's name goes to
			// strs[1].
			if(this.save_.lngs[0] > this.GetMoneyHighScore())
			{
				this.sysSave_.strs[1] = this.save_.strs[0];
				this.SetMoneyHighScore(this.save_.lngs[0]);
			}
			this.InitTopicValue();
			this.IntJobHumanNum();
			return true;
		}
		
		/// <summary>
		/// A manual save.
		/// </summary>
		public void SaveGame()
		{
			this.SaveGame(false);
		}
		
		/// <summary>
		/// saveLine_ advances through the steps. If an exception escapes, it keeps the last step
		/// reached: the finally block leaves it alone, and 350 is set only after success.
		/// </summary>
		public void SaveGame(bool auto)
		{
			this.saveLine_ = 10;
			// ints[6] of the system save is set and the system save written before any game data
			// is serialized.
			this.sysSave_.ints[6] = 1;
			this.SaveSystem();
			this.saveLine_ = 20;
			RecordStore recordStore = null;
			ByteArrayOutputStream bytes = null;
			try
			{
				this.saveLine_ = 30;
				// Live fields (floor, open shop, darkness, weather frame, enlargement state, event
				// wait) are copied into save_.ints so that the record holds them.
				this.save_.ints[0] = 1;
				this.save_.ints[10] = this.floor_;
				this.save_.ints[14] = (this.openShop_ ? 1 : 0);
				this.save_.ints[18] = this.darkRatio_;
				this.save_.ints[31] = this.weatherFrame_;
				this.save_.ints[32] = this.enlargeFloor_;
				this.save_.ints[33] = this.enlargeFloorType_;
				this.save_.ints[34] = this.enlargeType_;
				this.save_.ints[35] = this.eventWaitMonth_;
				this.save_.pros[0].ints = this.eventNum_;
				this.saveLine_ = 31;
				this.save_.pros[1].ints = this.eventNumSystem_;
				this.saveLine_ = 40;
				// Each block below uses a fresh stream: an int count, then each element's
				// Serialize, stored in its own save_.bins index. This layout differs from the
				// sysSave_ blocks that NewGame reads.
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.characters_.Length);
				for(int i = 0;i < this.characters_.Length;i++)
				{	
					this.characters_[i].Serialize(bytes);
				}
				// ToByteArray comes before Close; this Close does nothing, so each new stream can
				// simply replace the last one.
				this.save_.bins[0] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 50;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.models_.Length);
				for(int j = 0;j < this.models_.Length;j++)
				{	
					this.models_[j].Serialize(bytes);
				}
				this.save_.bins[1] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 60;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.clothes_.Length);
				for(int k = 0;k < this.clothes_.Length;k++)
				{	
					this.clothes_[k].Serialize(bytes);
				}
				this.save_.bins[2] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 70;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.coordinates_.Length);
				for(int l = 0;l < this.coordinates_.Length;l++)
				{	
					this.coordinates_[l].Serialize(bytes);
				}
				this.save_.bins[3] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 80;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.floorData_.Length);
				for(int m = 0;m < this.floorData_.Length;m++)
				{	
					this.floorData_[m].Serialize(bytes);
				}
				this.save_.bins[4] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 90;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.items_.Length);
				for(int n = 0;n < this.items_.Length;n++)
				{	
					this.items_[n].Serialize(bytes);
				}
				this.save_.bins[5] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 100;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.makers_.Length);
				for(int i1 = 0;i1 < this.makers_.Length;i1++)
				{	
					this.makers_[i1].Serialize(bytes);
				}
				this.save_.bins[6] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 110;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.requestData_.Length);
				for(int i2 = 0;i2 < this.requestData_.Length;i2++)
				{
					RequestData requestData = this.requestData_[i2];
					requestData.Serialize(bytes);
				}
				this.save_.bins[7] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 120;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.shopEvents_.Length);
				for(int i3 = 0;i3 < this.shopEvents_.Length;i3++)
				{	
					this.shopEvents_[i3].Serialize(bytes);
				}
				this.save_.bins[8] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 130;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.stages_.Length);
				for(int i4 = 0;i4 < this.stages_.Length;i4++)
				{	
					this.stages_[i4].Serialize(bytes);
				}
				this.save_.bins[9] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = AppData.EVENT_HINT_CLOTH_MAN01_20;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.talents_.Length);
				for(int i5 = 0;i5 < this.talents_.Length;i5++)
				{	
					this.talents_[i5].Serialize(bytes);
				}
				this.save_.bins[10] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = AppData.EVENT_HINT_ECONOMY;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.trophies_.Length);
				for(int i6 = 0;i6 < this.trophies_.Length;i6++)
				{
					this.trophies_[i6].Serialize(bytes);
				}
				this.save_.bins[11] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = AppData.EVENT_HINT_CUSTOMER_INFO;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.map_.Length);
				for(int i7 = 0;i7 < this.map_.Length;i7++)
				{
					this.map_[i7].Serialize(bytes);
				}
				this.save_.bins[12] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 170;
				bytes = new ByteArrayOutputStream();
				// Humans go in allHumans_ order (bins 18); delayed events follow in bins 13.
				StreamUtil.WriteInt(bytes, this.allHumans_.Size());
				for(int i8 = 0;i8 < this.allHumans_.Size();i8++)
				{
					game.Human human = (game.Human)this.allHumans_.ElementAt(i8);
					human.Serialize(bytes);
				}
				this.save_.bins[18] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 180;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.delayEvents_.Size());
				for(int i9 = 0;i9 < this.delayEvents_.Size();i9++)
				{
					game.DelayEvent delayEvent = (game.DelayEvent)this.delayEvents_.ElementAt(i9);
					delayEvent.Serialize(bytes);
				}
				this.save_.bins[13] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 190;
				// With no elevator, bins 14 is empty; this block has no count prefix.
				if(this.elevator_ != null)
				{
					bytes = new ByteArrayOutputStream();
					this.elevator_.Serialize(bytes);
					this.save_.bins[14] = bytes.ToByteArray();
					bytes.Close();
				}
				else
				{
					this.save_.bins[14] = new byte[0];
				}
				this.saveLine_ = AppData.RANK_GRADE_PARAMETER_MAX;
				bytes = new ByteArrayOutputStream();
				// Monthly sales are written as longs; weathers, economies and forecasts follow as
				// int lists.
				StreamUtil.WriteInt(bytes, this.monthlySales_.Length);
				for(int i10 = 0;i10 < this.monthlySales_.Length;i10++)
				{
					StreamUtil.WriteLong(bytes, this.monthlySales_[i10]);
				}
				this.save_.bins[15] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 210;
				this.saveLine_ = 220;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.weathers_.Length);
				for(int i11 = 0;i11 < this.weathers_.Length;i11++)
				{
					StreamUtil.WriteInt(bytes, this.weathers_[i11]);
				}
				this.save_.bins[16] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 230;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.economies_.Length);
				for(int i12 = 0;i12 < this.economies_.Length;i12++)
				{
					StreamUtil.WriteInt(bytes, this.economies_[i12]);
				}
				this.save_.bins[17] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 240;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.forecastWeather_.Length);
				for(int i13 = 0;i13 < this.forecastWeather_.Length;i13++)
				{
					StreamUtil.WriteInt(bytes, this.forecastWeather_[i13]);
				}
				this.save_.bins[19] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 250;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.forecastEconomy_.Length);
				for(int i14 = 0;i14 < this.forecastEconomy_.Length;i14++)
				{
					StreamUtil.WriteInt(bytes, this.forecastEconomy_[i14]);
				}
				this.save_.bins[20] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 260;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.jobs_.Length);
				for(int i15 = 0;i15 < this.jobs_.Length;i15++)
				{
					this.jobs_[i15].Serialize(bytes);
				}
				this.save_.bins[21] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 270;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.combinations_.Length);
				for(int i16 = 0;i16 < this.combinations_.Length;i16++)
				{
					this.combinations_[i16].Serialize(bytes);
				}
				this.save_.bins[22] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 270;
				this.saveLine_ = 280;
				bytes = new ByteArrayOutputStream();
				// Only the first two ints of each passingValue_ entry are written.
				StreamUtil.WriteInt(bytes, this.passingValue_.Size());
				for(int i17 = 0;i17 < this.passingValue_.Size();i17++)
				{
					int[] array = (int[])this.passingValue_.ElementAt(i17);
					StreamUtil.WriteInt(bytes, array[0]);
					StreamUtil.WriteInt(bytes, array[1]);
				}
				this.save_.bins[23] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 290;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.popupBuffer_.Size());
				for(int i18 = 0;i18 < this.popupBuffer_.Size();i18++)
				{
					AppData.Popup popup = (AppData.Popup)this.popupBuffer_.ElementAt(i18);
					popup.Serialize(bytes);
				}
				this.save_.bins[24] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 300;
				bytes = new ByteArrayOutputStream();
				// Two passes over order_ use the same test, so the count matches the entries.
				// Example: five entries, one null, one with buildCategory_ 1 and three with 0,
				// give 3, then 9 ints.
				int rackCount = 0;
				for(int i19 = 0;i19 < this.order_.Size();i19++)
				{
					game.MapChip mapChip = (game.MapChip)this.order_.ElementAt(i19);
					if(mapChip != null)
					{
						if(mapChip.model_ != null)
						{
							if(mapChip.model_.buildCategory_ == 0)
							{
								rackCount++;
							}
						}
					}
				}
				StreamUtil.WriteInt(bytes, rackCount);
				// Each rack is stored by place (floor, xi_, yi_), not by its object.
				for(int i20 = 0;i20 < this.order_.Size();i20++)
				{
					game.MapChip mapChip = (game.MapChip)this.order_.ElementAt(i20);
					if(mapChip != null)
					{
						if(mapChip.model_ != null)
						{
							if(mapChip.model_.buildCategory_ == 0)
							{
								StreamUtil.WriteInt(bytes, mapChip.map_.floor_);
								StreamUtil.WriteInt(bytes, mapChip.xi_);
								StreamUtil.WriteInt(bytes, mapChip.yi_);
							}
						}
					}
				}
				this.save_.bins[25] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 310;
				bytes = new ByteArrayOutputStream();
				StreamUtil.WriteInt(bytes, this.rankingData_.Length);
				for(int i21 = 0;i21 < this.rankingData_.Length;i21++)
				{
					this.rankingData_[i21].Serialize(bytes);
				}
				this.save_.bins[26] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 315;
				// bins 27 is rewritten only after this log, so the log shows its previous size.
				if(Config.PRINT)
				{
					for(int i22 = 0;i22 < this.save_.bins.Length;i22++)
					{
						Log.Info(string.Concat(new object[]
						{
							"save_.bins size\t",
							i22,
							"\t",
							this.save_.bins[i22].Length
						}), null);
					}
				}
				this.saveLine_ = 320;
				bytes = new ByteArrayOutputStream();
				// Cleanliness values go in as an int list, the last block filled before the record
				// is written.
				StreamUtil.WriteInt(bytes, this.cleanliness_.Length);
				for(int i23 = 0;i23 < this.cleanliness_.Length;i23++)
				{
					StreamUtil.WriteInt(bytes, this.cleanliness_[i23]);
				}
				this.save_.bins[27] = bytes.ToByteArray();
				bytes.Close();
				this.saveLine_ = 325;
				// Record 1 + slot is written for a manual save and 3 + slot for an auto save: slot
				// 0 writes 1 or 3, slot 1 writes 2 or 4.
				recordStore = RecordStore.OpenRecordStore(0);
				recordStore.WriteRecord((( auto ) ? 3 : 1) + AppData.currentSaveSlot_, this.save_.ToByteArray());
				this.saveLine_ = 330;
				// The slot summary packs the date as year * 10000 + month * 100 + day: ints 4, 5,
				// 6 of 3, 4, 15 give 30415. For slot 0 it goes to ints[7] (manual) or ints[9]
				// (auto).
				this.sysSave_.ints[(( auto ) ? 9 : 7) + AppData.currentSaveSlot_] = this.save_.ints[4] * 100 * 100 + this.save_.ints[5] * 100 + this.save_.ints[6];
				this.sysSave_.strs[(( auto ) ? 8 : 4) + AppData.currentSaveSlot_] = JString.ValueOf(this.save_.lngs[0]);
				this.sysSave_.strs[(( auto ) ? 6 : 2) + AppData.currentSaveSlot_] = this.save_.strs[0];
				this.saveLine_ = 335;
				// The system save is written again so that the new summary is kept.
				this.SaveSystem();
				this.saveLine_ = 340;
			}
			finally
			{
				// Runs on success and on exception alike, closing whichever stream and record
				// store are still open.
				if(bytes != null)
				{
					bytes.Close();
				}
				bytes = null;
				if(recordStore != null)
				{
					recordStore.CloseRecordStore();
				}
				recordStore = null;
			}
			// Reached only when every step succeeded.
			this.saveLine_ = 350;
		}
		
		/// <summary>
		/// Loads a manual save.
		/// </summary>
		public void LoadGame(int slot)
		{
			this.LoadGame(slot, false);
		}
	}
}
