using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using game;
using java.io;
using java.util;

namespace main
{
	public partial class AppData
	{
		private static AppData instance_;

		public const int EVENT_HINT_CLOTH_MAN01_20 = 140;
		public const int EVENT_HINT_ECONOMY = 150;
		public const int EVENT_HINT_CUSTOMER_INFO = 160;
		public const int RANK_GRADE_PARAMETER_MAX = 200;

		/// <summary>Floors of the shop: 0 is B1, 1 the ground floor.</summary>
		public const int FLOOR_NUM = 8;
		public const int MONTH_NUM = 12;
		public const int PASSER_NUM = 4;
		public const int CLEANER_NUM = 1;

		/// <summary>Save slots: manual saves in records 1 + slot, auto saves in 3 + slot; record 0 is the system save.</summary>
		public const int SAVE_SLOT_NUM = 2;
		public const int RECORD_SYSTEM = 0;

		public const long START_MONEY = 1000000;
		/// <summary>save_.ints index of the shop's topic value (word of mouth).</summary>
		public const int SAVE_TOPIC = 21;

		/// <summary>Markup in percent of each price setting (save_.ints[40]).</summary>
		public static readonly int[] SHOP_SETTING_PRICE = { -20, -10, 0, 10, 20 };

		public static int currentSaveSlot_;

		public static Property[] defSaveP_ = { new Property(new Property[0], new int[0], new long[0], new string[0], new byte[0][]), new Property(new Property[0], new int[0], new long[0], new string[0], new byte[0][]) };
		public static int[] defSaveI_ = DefaultInts(160, new int[] { 19, -1, 37, 50, 53, -1, 40, 2 });
		public static long[] defSaveL_ = DefaultLongs(20, START_MONEY);
		public static string[] defSaveS_ = { "" };
		public static byte[][] defSaveB_ = EmptyBins(28);

		/// <summary>Sprites shared by every screen.</summary>
		public ResourceManager resCom_;

		public form.TitleForm frmTitle_;

		/// <summary>The game in play (per slot) and the system save (settings, slot summaries, high scores, carry-overs).</summary>
		public Property save_, sysSave_;
		/// <summary>The step SaveGame reached.</summary>
		public int saveLine_;

		public int floor_;
		public bool openShop_;
		public int darkRatio_, weatherFrame_;
		public int enlargeFloor_, enlargeFloorType_, enlargeType_, eventWaitMonth_;

		public Character[] characters_;
		public ChipModel[] models_;
		public Cloth[] clothes_;
		public Maker[] makers_;
		public Job[] jobs_;
		public Trophy[] trophies_;
		public ClothCombination[] combinations_;
		public TalentData[] talents_;
		public Item[] items_;
		public RequestData[] requestData_;
		public Coordinate[] coordinates_;
		public FloorData[] floorData_;
		public ShopEvent[] shopEvents_;
		public Stage[] stages_;
		public RankingData[] rankingData_;
		public EventData[] eventData_, eventDataSystem_;

		public Map[] map_;
		public Elevator elevator_;

		public Human[][] clerks_;
		public Human[] cleaners_, passers_;
		public Vector allHumans_, customers_;
		public Vector delayEvents_, passingValue_, popupBuffer_, order_;
		/// <summary>Every fixture placed on any floor.</summary>
		public Vector allEquipments_ = new Vector();
		public int[] eventNum_, eventNumSystem_;

		public long[] monthlySales_;
		public int[] weathers_, economies_, forecastWeather_, forecastEconomy_;
		public int[] cleanliness_;

		/// <summary>Average sense, charisma, repair and speed of the clerks.</summary>
		public int[] clerkParamAverage_ = new int[4];
		/// <summary>Sum over the clerks of each talent's level, by talent id.</summary>
		public int[] talentBonus_;
		/// <summary>The characters who may visit the shop.</summary>
		public Vector visitorList_ = new Vector();
		/// <summary>Maker ids, best sales first.</summary>
		public int[] makerRanking_;
		/// <summary>How many characters hold each job.</summary>
		public int[] jobHumanNum_;

		private static readonly JRandom random_ = new JRandom();

		/// <summary>A popup message about a character, waiting to be shown.</summary>
		public partial class Popup
		{
			public string text_;
			public int chara_, icon_, frame_;
			/// <summary>The frame the popup ends at, and a value it carries.</summary>
			public int frameEnd_, value_;

			public void Serialize(ByteArrayOutputStream bytes)
			{
				StreamUtil.WriteString(bytes, text_);
				StreamUtil.WriteInt(bytes, chara_);
				StreamUtil.WriteInt(bytes, icon_);
				StreamUtil.WriteInt(bytes, frame_);
				StreamUtil.WriteInt(bytes, frameEnd_);
				StreamUtil.WriteInt(bytes, value_);
			}

			public void Deserialize(ByteArrayInputStream bytes)
			{
				text_ = StreamUtil.ReadString(bytes);
				chara_ = StreamUtil.ReadInt(bytes);
				icon_ = StreamUtil.ReadInt(bytes);
				frame_ = StreamUtil.ReadInt(bytes);
				frameEnd_ = StreamUtil.ReadInt(bytes);
				value_ = StreamUtil.ReadInt(bytes);
			}
		}

		private static int[] DefaultInts(int length, int[] indexValuePairs)
		{
			int[] a = new int[length];
			for (int i = 0; i < indexValuePairs.Length; i += 2) a[indexValuePairs[i]] = indexValuePairs[i + 1];
			return a;
		}

		private static long[] DefaultLongs(int length, long money)
		{
			long[] a = new long[length];
			a[0] = money;
			return a;
		}

		private static byte[][] EmptyBins(int length)
		{
			byte[][] a = new byte[length][];
			for (int i = 0; i < length; i++) a[i] = new byte[0];
			return a;
		}

		public AppData()
		{
			instance_ = this;
			resCom_ = new ResourceManager(160, 160);
			byte[] sys = RecordStore.ReadRecord(0, RECORD_SYSTEM);
			sysSave_ = sys != null ? new Property(sys) : new Property(new Property[0], new int[32], new long[4], new string[10], EmptyBins(7));
			// A first start: the music and sound volumes (0-5) at 3.
			if (sys == null) sysSave_.ints[18] = sysSave_.ints[19] = 3;
			InitializeAppData();
			frmTitle_ = new form.TitleForm();
		}

		public static AppData GetInstance()
		{
			return instance_;
		}

		/// <summary>Draws a sprite's source rectangle (sx, sy, sw, sh) scaled to w by h.</summary>
		public void DrawSebScale(Graphics g, int x, int y, int w, int h, Seb seb, int sprite, int sx, int sy, int sw, int sh)
		{
			g.DrawScaledImage(seb.img_[seb.GetSprite(sprite, 0)[1]], x, y, w, h, sx, sy, sw, sh);
		}

		private static T[] Load<T>(string table, System.Func<string[], T> make)
		{
			string[][] rows = StreamingData.GetInstance().ReadTable(table);
			T[] a = new T[rows.Length];
			for (int i = 0; i < rows.Length; i++) a[i] = make(rows[i]);
			return a;
		}

		/// <summary>Loads the catalogues afresh and builds the floors and the people, as before any game.</summary>
		public void InitializeAppData()
		{
			characters_ = Load("character", r => new Character(r));
			models_ = Load("model", r => new ChipModel(r));
			clothes_ = Load("cloth", r => new Cloth(r));
			makers_ = Load("maker", r => new Maker(r));
			jobs_ = Load("job", r => new Job(r));
			trophies_ = Load("trophy", r => new Trophy(r));
			combinations_ = Load("combination", r => new ClothCombination(r));
			talents_ = Load("talent", r => new TalentData(r));
			items_ = Load("item", r => new Item(r));
			requestData_ = Load("request", r => new RequestData(r));
			coordinates_ = Load("coordinate", r => new Coordinate(r));
			floorData_ = Load("floor_data", r => new FloorData(r));
			shopEvents_ = Load("shop_event", r => new ShopEvent(r));
			stages_ = Load("stage", r => new Stage(r));
			rankingData_ = Load("ranking", r => new RankingData(r));
			eventData_ = Load("event", r => new EventData(r));
			eventDataSystem_ = Load("event_system", r => new EventData(r));
			foreach (Character c in characters_) c.Link();
			foreach (Cloth c in clothes_) c.Link();
			foreach (RequestData r in requestData_) r.Link();

			allEquipments_ = new Vector();
			order_ = new Vector();
			visitorList_ = new Vector();
			map_ = new Map[FLOOR_NUM];
			for (int i = 0; i < FLOOR_NUM; i++) map_[i] = new Map(i);
			elevator_ = null;

			clerks_ = new Human[FLOOR_NUM][];
			for (int i = 0; i < FLOOR_NUM; i++) clerks_[i] = new Human[0];
			cleaners_ = new Human[CLEANER_NUM];
			for (int i = 0; i < CLEANER_NUM; i++) cleaners_[i] = new Human { type_ = Human.TYPE_CLEANER };
			passers_ = new Human[PASSER_NUM];
			for (int i = 0; i < PASSER_NUM; i++) passers_[i] = new Human { type_ = Human.TYPE_PASSER };
			allHumans_ = new Vector();
			customers_ = new Vector();
			delayEvents_ = new Vector();
			passingValue_ = new Vector();
			popupBuffer_ = new Vector();
			eventNum_ = new int[eventData_.Length];
			eventNumSystem_ = new int[eventDataSystem_.Length];

			monthlySales_ = new long[MONTH_NUM];
			weathers_ = new int[MONTH_NUM];
			economies_ = new int[MONTH_NUM];
			forecastWeather_ = new int[MONTH_NUM];
			forecastEconomy_ = new int[MONTH_NUM];
			cleanliness_ = new int[FLOOR_NUM];
			for (int i = 0; i < FLOOR_NUM; i++) cleanliness_[i] = 100;

			floor_ = 1;
			openShop_ = false;
			darkRatio_ = weatherFrame_ = 0;
			// int.MaxValue: no building work under way.
			enlargeFloor_ = int.MaxValue;
			enlargeFloorType_ = enlargeType_ = -1;
			eventWaitMonth_ = 0;
		}

		/// <summary>Resets everything a game holds, before a new game or a load.</summary>
		public void InitGame()
		{
			InitializeAppData();
		}

		/// <summary>Writes the system save to its own record.</summary>
		public void SaveSystem()
		{
			RecordStore store = RecordStore.OpenRecordStore(0);
			store.WriteRecord(RECORD_SYSTEM, sysSave_.ToByteArray());
			store.CloseRecordStore();
		}

		public long GetMoneyHighScore()
		{
			return sysSave_.lngs[0];
		}

		public void SetMoneyHighScore(long money)
		{
			sysSave_.lngs[0] = money;
		}

		public void AddHuman(Human human)
		{
			allHumans_.AddElement(human);
		}

		/// <summary>Whether a slot holds a saved game.</summary>
		public bool HasSave(int slot, bool auto)
		{
			return RecordStore.ReadRecord(0, (auto ? 3 : 1) + slot) != null;
		}

		private delegate void Reader(ByteArrayInputStream bytes, int index);

		/// <summary>Reads a bin written as an int count and that many entries.</summary>
		private void ReadList(byte[] bin, Reader read)
		{
			if (bin.Length == 0) return;
			ByteArrayInputStream bytes = new ByteArrayInputStream(bin);
			for (int length = StreamUtil.ReadInt(bytes), i = 0; i < length; i++) read(bytes, i);
			bytes.Close();
		}

		private int[] ReadInts(byte[] bin)
		{
			ByteArrayInputStream bytes = new ByteArrayInputStream(bin);
			int[] a = new int[StreamUtil.ReadInt(bytes)];
			for (int i = 0; i < a.Length; i++) a[i] = StreamUtil.ReadInt(bytes);
			return a;
		}

		/// <summary>
		/// Reads back every bin SaveGame wrote, in the same order and into the same objects, and
		/// rebuilds what it does not store: the people arrays and the fixture lists.
		/// </summary>
		public void LoadGame(int slot, bool auto)
		{
			this.InitGame();
			AppData.currentSaveSlot_ = slot;
			this.sysSave_.ints[11] = slot;
			this.save_ = new Property(RecordStore.ReadRecord(0, (auto ? 3 : 1) + slot));
			this.floor_ = this.save_.ints[10];
			this.openShop_ = this.save_.ints[14] == 1;
			this.darkRatio_ = this.save_.ints[18];
			this.weatherFrame_ = this.save_.ints[31];
			this.enlargeFloor_ = this.save_.ints[32];
			this.enlargeFloorType_ = this.save_.ints[33];
			this.enlargeType_ = this.save_.ints[34];
			this.eventWaitMonth_ = this.save_.ints[35];
			this.eventNum_ = this.save_.pros[0].ints;
			this.eventNumSystem_ = this.save_.pros[1].ints;
			// Events added to the tables after the save was made start as not yet run.
			if (this.eventNum_.Length < this.eventData_.Length) System.Array.Resize(ref this.eventNum_, this.eventData_.Length);
			if (this.eventNumSystem_.Length < this.eventDataSystem_.Length) System.Array.Resize(ref this.eventNumSystem_, this.eventDataSystem_.Length);
			ReadList(save_.bins[0], (b, i) => characters_[i].Deserialize(b));
			ReadList(save_.bins[1], (b, i) => models_[i].Deserialize(b));
			ReadList(save_.bins[2], (b, i) => clothes_[i].Deserialize(b));
			ReadList(save_.bins[3], (b, i) => coordinates_[i].Deserialize(b));
			ReadList(save_.bins[4], (b, i) => floorData_[i].Deserialize(b));
			ReadList(save_.bins[5], (b, i) => items_[i].Deserialize(b));
			ReadList(save_.bins[6], (b, i) => makers_[i].Deserialize(b));
			ReadList(save_.bins[7], (b, i) => requestData_[i].Deserialize(b));
			ReadList(save_.bins[8], (b, i) => shopEvents_[i].Deserialize(b));
			ReadList(save_.bins[9], (b, i) => stages_[i].Deserialize(b));
			ReadList(save_.bins[10], (b, i) => talents_[i].Deserialize(b));
			ReadList(save_.bins[11], (b, i) => trophies_[i].Deserialize(b));
			ReadList(save_.bins[12], (b, i) => map_[i].Deserialize(b));
			Vector clerks = new Vector(), cleaners = new Vector(), passers = new Vector();
			ReadList(save_.bins[18], (b, i) =>
			{
				Human human = new Human();
				human.Deserialize(b);
				if (human.type_ == Human.TYPE_CLERK) clerks.AddElement(human);
				else if (human.type_ == Human.TYPE_CLEANER) cleaners.AddElement(human);
				else if (human.type_ == Human.TYPE_PASSER) passers.AddElement(human);
			});
			ReadList(save_.bins[13], (b, i) => delayEvents_.AddElement(new DelayEvent(b)));
			if (save_.bins[14].Length > 0)
			{
				elevator_ = new Elevator(new ByteArrayInputStream(save_.bins[14]));
			}
			ByteArrayInputStream bytes = new ByteArrayInputStream(save_.bins[15]);
			monthlySales_ = new long[StreamUtil.ReadInt(bytes)];
			for (int i = 0; i < monthlySales_.Length; i++) monthlySales_[i] = StreamUtil.ReadLong(bytes);
			weathers_ = ReadInts(save_.bins[16]);
			economies_ = ReadInts(save_.bins[17]);
			forecastWeather_ = ReadInts(save_.bins[19]);
			forecastEconomy_ = ReadInts(save_.bins[20]);
			ReadList(save_.bins[21], (b, i) => jobs_[i].Deserialize(b));
			ReadList(save_.bins[22], (b, i) => combinations_[i].Deserialize(b));
			ReadList(save_.bins[23], (b, i) => passingValue_.AddElement(new int[] { StreamUtil.ReadInt(b), StreamUtil.ReadInt(b) }));
			ReadList(save_.bins[24], (b, i) =>
			{
				Popup popup = new Popup();
				popup.Deserialize(b);
				popupBuffer_.AddElement(popup);
			});
			ReadList(save_.bins[25], (b, i) =>
			{
				int floor = StreamUtil.ReadInt(b), xi = StreamUtil.ReadInt(b), yi = StreamUtil.ReadInt(b);
				order_.AddElement(map_[floor].chips_[yi][xi]);
			});
			ReadList(save_.bins[26], (b, i) => rankingData_[i].Deserialize(b));
			cleanliness_ = ReadInts(save_.bins[27]);

			// The people: the clerk arrays by floor, then allHumans_ in NewGame's order.
			for (int f = 0; f < FLOOR_NUM; f++)
			{
				Vector onFloor = new Vector();
				for (int i = 0; i < clerks.Size(); i++)
				{
					if (((Human)clerks.ElementAt(i)).chargeFloor_ == f) onFloor.AddElement(clerks.ElementAt(i));
				}
				clerks_[f] = new Human[onFloor.Size()];
				for (int i = 0; i < onFloor.Size(); i++) clerks_[f][i] = (Human)onFloor.ElementAt(i);
			}
			if (cleaners.Size() > 0)
			{
				cleaners_ = new Human[cleaners.Size()];
				for (int i = 0; i < cleaners_.Length; i++) cleaners_[i] = (Human)cleaners.ElementAt(i);
			}
			if (passers.Size() > 0)
			{
				passers_ = new Human[passers.Size()];
				for (int i = 0; i < passers_.Length; i++) passers_[i] = (Human)passers.ElementAt(i);
			}
			allHumans_ = new Vector();
			foreach (Human h in cleaners_) AddHuman(h);
			foreach (Human h in passers_) AddHuman(h);
			foreach (Human[] floor in clerks_)
			{
				foreach (Human h in floor) AddHuman(h);
			}

			this.UpdateClerkParamAverage();
			this.UpdateTalentBonus();
			this.UpdateVistorList(false);
			for (int i = 0; i < this.characters_.Length; i++)
			{
				this.characters_[i].UpdateCompatibilityChip();
			}
			this.IntJobHumanNum();
		}

		/// <summary>The average stats of the clerks still employed.</summary>
		public void UpdateClerkParamAverage()
		{
			int[] sum = new int[4];
			int n = 0;
			foreach (Human[] floor in clerks_)
			{
				foreach (Human h in floor)
				{
					if (h.dismissal_) continue;
					sum[0] += h.chara_.GetSense();
					sum[1] += h.chara_.GetCharisma();
					sum[2] += h.chara_.GetRepair();
					sum[3] += h.chara_.GetSpeed();
					n++;
				}
			}
			for (int i = 0; i < 4; i++) clerkParamAverage_[i] = n > 0 ? sum[i] / n : 0;
		}

		/// <summary>Sums the talents' levels over the clerks still employed.</summary>
		public void UpdateTalentBonus()
		{
			talentBonus_ = new int[talents_.Length];
			foreach (Human[] floor in clerks_)
			{
				foreach (Human h in floor)
				{
					if (h.dismissal_) continue;
					for (int i = 0; i < h.chara_.talents_.Size(); i++)
					{
						game.Talent t = (game.Talent)h.chara_.talents_.ElementAt(i);
						talentBonus_[t.talentData_.id_] += t.lv_;
					}
				}
			}
		}

		/// <summary>
		/// The characters who may come as customers: the customers, and the visitors of each stage
		/// held on an open floor. reset starts the list afresh (a stage over, its visitors leave it);
		/// otherwise those drawn now join the list.
		/// </summary>
		public void UpdateVistorList(bool reset)
		{
			if (reset) visitorList_ = new Vector();
			foreach (Character c in characters_)
			{
				if (c.type_ == 0 && visitorList_.IndexOf(c) < 0) visitorList_.AddElement(c);
			}
			foreach (Map map in map_)
			{
				if (!map.enable_ || map.stageState_ != 1) continue;
				foreach (int id in stages_[map.stage_].visitors_)
				{
					if (visitorList_.IndexOf(characters_[id]) < 0) visitorList_.AddElement(characters_[id]);
				}
			}
		}

		public void InitializeEconomy(bool first)
		{
			for (int i = 0; i < MONTH_NUM; i++) forecastEconomy_[i] = first && i == 0 ? 1 : RandomInt(3);
		}

		public void InitializeWeather(bool first)
		{
			for (int i = 0; i < MONTH_NUM; i++) forecastWeather_[i] = RandomInt(4);
		}

		/// <summary>The month's economy (0 bad, 1 normal, 2 good) comes true from the forecast, and the same month next year is forecast.</summary>
		public void UpdateEconomy(int month)
		{
			economies_[month] = forecastEconomy_[month];
			forecastEconomy_[month] = RandomInt(3);
		}

		/// <summary>The month's weather (0 sunny to 3 rain) comes true from the forecast, and the same month next year is forecast.</summary>
		public void UpdateWeather(int month)
		{
			weathers_[month] = forecastWeather_[month];
			forecastWeather_[month] = RandomInt(4);
		}

		private static int RandomInt(int n)
		{
			return (int)((uint)random_.NextInt() % n);
		}

		/// <summary>Ranks the makers by their sales count, best first.</summary>
		public void UpdateMakerRanking(int year)
		{
			makerRanking_ = new int[makers_.Length];
			for (int i = 0; i < makers_.Length; i++) makerRanking_[i] = i;
			System.Array.Sort(makerRanking_, (a, b) => makers_[b].salesCount_ != makers_[a].salesCount_ ? makers_[b].salesCount_.CompareTo(makers_[a].salesCount_) : a.CompareTo(b));
		}

		public void InitTopicValue()
		{
			save_.ints[SAVE_TOPIC] = 0;
		}

		/// <summary>Counts the characters holding each job.</summary>
		public void IntJobHumanNum()
		{
			jobHumanNum_ = new int[jobs_.Length];
			foreach (Character c in characters_)
			{
				if (c.job_ != null) jobHumanNum_[c.job_.id_]++;
			}
		}
	}
}
