using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>
	/// A kind of fixture the shop can build: a rack for clothes, equipment, or a tenant.
	/// </summary>
	public class ChipModel : BonusData
	{
		/// <summary>resChip_ sprite sheets of the fitting-room curtain opening and closing, by layout.</summary>
		public static int[] SEB_CURTAIN00 = {38, 39};
		/// <summary>resChip_ sprite sheets of the closed fitting-room curtain, by layout.</summary>
		public static int[] SEB_CURTAIN01 = {40, 41};

		/// <summary>Event run the first time the character a model is tied to uses it.</summary>
		public const int EVENT_CHARACTER_USE = 59;
		/// <summary>The idea desk, where an idle clerk makes items (the contract rack, 60, serves too).</summary>
		public const int MODEL_IDEA_DESK = 62, MODEL_CONTRACT_RACK = 60;

		/// <summary>The kinds of place a rack stands on (MapChip.placeType_).</summary>
		public static string[] PLACE_TYPE_TEXT = { "壁際", "島", "窓際" };
		/// <summary>How well a rack suits a place, 0 the worst.</summary>
		public static string[] PLACE_COMPATIBILITY_SYMBOL = { "×", "△", "○", "◎" };

		public string name_;
		/// <summary>0 rack for clothes, 1 equipment, 2 tenant.</summary>
		public int buildCategory_;
		/// <summary>Size in cells.</summary>
		public int cellWidth_, cellHeight_;
		/// <summary>Price to build.</summary>
		public int buildCost_;
		/// <summary>Monthly running cost.</summary>
		public int price_;
		/// <summary>The player can build it (discovered).</summary>
		public bool build_;
		public bool new_;
		/// <summary>Stock a rack holds; 0 for other fixtures.</summary>
		public int capacity_;
		public int popularity_, appeal_, casual_, grade_, dandy_, sexy_;
		/// <summary>The character whose use of it starts an event, -1 none.</summary>
		public int charaId_;
		/// <summary>Variant of the seized-goods sprite.</summary>
		public int seizeGoods_;
		/// <summary>Place in the build list, the smallest first.</summary>
		public int indicationOrder_;
		/// <summary>The clothes a rack takes: 0 shelf, 1 hanger, 2 wagon, 3 showcase, -1 any.</summary>
		public int rackType_;
		/// <summary>How well a rack suits each place type (0-3, see PLACE_COMPATIBILITY_SYMBOL).</summary>
		public int[] placeCompatibility_;
		public string explain_;
		/// <summary>What a customer pays at it (a tenant or the vending machine), 0 none.</summary>
		public int charge_;
		/// <summary>Fixtures of this model on the floors.</summary>
		public int refCount_;

		/// <summary>Listed in the build menu: the same as build_.</summary>
		public bool visible_
		{
			get { return build_; }
			set { build_ = value; }
		}

		/// <summary>
		/// Row: id, name, buildCategory, cellWidth, cellHeight, buildCost, price, build (0/1),
		/// capacity, popularity, appeal, casual, grade, dandy, sexy, charaId, seizeGoods,
		/// indicationOrder, rackType, place (comma list by place type), explain (- none), charge.
		/// </summary>
		public ChipModel(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			buildCategory_ = int.Parse(row[2]);
			cellWidth_ = int.Parse(row[3]);
			cellHeight_ = int.Parse(row[4]);
			buildCost_ = int.Parse(row[5]);
			price_ = int.Parse(row[6]);
			build_ = row[7] == "1";
			capacity_ = int.Parse(row[8]);
			popularity_ = int.Parse(row[9]);
			appeal_ = int.Parse(row[10]);
			casual_ = int.Parse(row[11]);
			grade_ = int.Parse(row[12]);
			dandy_ = int.Parse(row[13]);
			sexy_ = int.Parse(row[14]);
			charaId_ = int.Parse(row[15]);
			seizeGoods_ = int.Parse(row[16]);
			indicationOrder_ = int.Parse(row[17]);
			rackType_ = int.Parse(row[18]);
			placeCompatibility_ = System.Array.ConvertAll(row[19].Split(','), int.Parse);
			explain_ = row[20] == "-" ? "" : row[20];
			charge_ = int.Parse(row[21]);
		}

		/// <summary>An idle clerk can stand at it and make an item.</summary>
		public bool IsIdea()
		{
			return id_ == MODEL_IDEA_DESK || id_ == MODEL_CONTRACT_RACK;
		}

		/// <summary>The tied character used the fixture: its event runs, once (flag 0).</summary>
		public void ExecEventCharacterUse()
		{
			FlagOn(0);
			apdat_.ExecEvent(EVENT_CHARACTER_USE, null, new int[] { charaId_, id_ });
		}

		/// <summary>The picture of the model at (x, y).</summary>
		public void Draw(Graphics g, int x, int y)
		{
			apdat_.resChip_.seb[1].DrawFrame(g, x, y, apdat_.resChip_.img, id_, -1);
		}

		/// <summary>The rectangle its picture covers from the draw point: x, y, w, h.</summary>
		public int[] GetBoundingRect()
		{
			return System.Array.ConvertAll(apdat_.resChip_.seb[1].GetBoundingRect(id_), v => (int)v);
		}

		/// <summary>Whether a rack of this model takes the cloth.</summary>
		private bool Fits(Cloth cloth)
		{
			int flg = rackType_ == 0 ? cloth.flgShelve_ : rackType_ == 1 ? cloth.flgHanger_ : rackType_ == 2 ? cloth.flgWagon_ : rackType_ == 3 ? cloth.flgShowCase_ : 0;
			return cloth.visible_ && flg != -1;
		}

		/// <summary>Clothes the shop has that a rack of this model takes and that stand on a rack.</summary>
		public int GetBuiltClothCount()
		{
			int n = 0;
			foreach (Cloth cloth in apdat_.clothes_)
			{
				if (Fits(cloth) && cloth.refCount_ > 0) n++;
			}
			return n;
		}

		/// <summary>Clothes the shop has that a rack of this model takes; free counts only those on no rack.</summary>
		public int GetEnableClothCount(bool free)
		{
			int n = 0;
			foreach (Cloth cloth in apdat_.clothes_)
			{
				if (Fits(cloth) && (!free || cloth.refCount_ == 0)) n++;
			}
			return n;
		}

		/// <summary>The symbol of how well the rack suits a place type.</summary>
		public string GetPlaceCompatibilitySymbol(int placeType)
		{
			return PLACE_COMPATIBILITY_SYMBOL[placeCompatibility_[placeType]];
		}

		/// <summary>Writes the flags, whether it is buildable or new, and the item bonuses.</summary>
		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteBoolean(bytes, build_);
			StreamUtil.WriteBoolean(bytes, new_);
			WriteItemBonus(bytes);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("model " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			build_ = StreamUtil.ReadBoolean(bytes);
			new_ = StreamUtil.ReadBoolean(bytes);
			ReadItemBonus(bytes);
		}
	}
}
