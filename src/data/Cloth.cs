using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>A garment a maker supplies and the shop sells.</summary>
	public class Cloth : BonusData
	{
		public string name_;
		/// <summary>List price.</summary>
		public int price_;
		public int primeCost_;
		public Maker maker_;
		/// <summary>1-5.</summary>
		public int lv_;
		public int icon_;
		/// <summary>0 male, 1 female, 2 both.</summary>
		public int gender_;
		/// <summary>0 tops, 1 bottoms, 2 one-piece, 3 shoes and accessories.</summary>
		public int coordinateType_;
		/// <summary>1 shows the marker beside the garment.</summary>
		public int state_;
		/// <summary>Available to the shop.</summary>
		public bool visible_;
		public bool new_;
		public int casual_, grade_, dandy_, sexy_, popularity_, appeal_;
		/// <summary>Racks showing it.</summary>
		public int refCount_;
		/// <summary>Times it was stocked on a rack.</summary>
		public int makeCount_;
		/// <summary>Frame of its picture on a shelf, hanger, wagon and showcase; -1 not placeable there.</summary>
		public int flgShelve_, flgHanger_, flgWagon_, flgShowCase_;
		/// <summary>Offered by its maker once contracted, at the maker's friendship contractFriendship_.</summary>
		public bool contractVisible_;
		public int contractFriendship_;
		/// <summary>Price of going from level n to n + 1 is lvCondition_[n - 1].</summary>
		public int[] lvCondition_;
		/// <summary>Pieces sold.</summary>
		public int salesCount_;
		/// <summary>The best a rack of it has reached.</summary>
		public int bestPopularity_, bestAppeal_, bestCapacity_, bestPrice_;

		private int makerId_;

		/// <summary>
		/// Row: id, name, maker, lv, icon, gender, coordinateType, price, primeCost, casual, grade,
		/// dandy, sexy, popularity, appeal, visible (0/1), shelve, hanger, wagon, showcase,
		/// contractVisible (0/1), contractFriendship, lvCondition (comma list).
		/// </summary>
		public Cloth(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			makerId_ = int.Parse(row[2]);
			lv_ = int.Parse(row[3]);
			icon_ = int.Parse(row[4]);
			gender_ = int.Parse(row[5]);
			coordinateType_ = int.Parse(row[6]);
			price_ = int.Parse(row[7]);
			primeCost_ = int.Parse(row[8]);
			casual_ = int.Parse(row[9]);
			grade_ = int.Parse(row[10]);
			dandy_ = int.Parse(row[11]);
			sexy_ = int.Parse(row[12]);
			popularity_ = int.Parse(row[13]);
			appeal_ = int.Parse(row[14]);
			visible_ = row[15] == "1";
			flgShelve_ = int.Parse(row[16]);
			flgHanger_ = int.Parse(row[17]);
			flgWagon_ = int.Parse(row[18]);
			flgShowCase_ = int.Parse(row[19]);
			contractVisible_ = row[20] == "1";
			contractFriendship_ = int.Parse(row[21]);
			lvCondition_ = System.Array.ConvertAll(row[22].Split(','), int.Parse);
		}

		/// <summary>Resolves the maker.</summary>
		public void Link()
		{
			maker_ = apdat_.makers_[makerId_];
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

		public void UpMakeCount()
		{
			makeCount_++;
		}

		/// <summary>Style on the coordinate scale: a tenth of its own, with the item bonus when bonus is true.</summary>
		public int GetCasual(bool bonus)
		{
			return (casual_ + (bonus ? itemBonusCasual_ : 0)) / 10;
		}

		public int GetGrade(bool bonus)
		{
			return (grade_ + (bonus ? itemBonusGrade_ : 0)) / 10;
		}

		public int GetDandy(bool bonus)
		{
			return (dandy_ + (bonus ? itemBonusDandy_ : 0)) / 10;
		}

		public int GetSexy(bool bonus)
		{
			return (sexy_ + (bonus ? itemBonusSexy_ : 0)) / 10;
		}

		/// <summary>The list price, before any rack or item adds to it.</summary>
		public int GetPriceMin()
		{
			return price_;
		}

		public int GetPrimeCost()
		{
			return primeCost_;
		}

		public int GetPopularityMin()
		{
			return popularity_;
		}

		public int GetAppealMin()
		{
			return appeal_;
		}

		/// <summary>Still made: a contract cloth only while its maker holds the contract.</summary>
		public bool IsManufacturing()
		{
			return !contractVisible_ || maker_.contract_;
		}

		public void UpdateBestPopularity(int value)
		{
			bestPopularity_ = System.Math.Max(bestPopularity_, value);
		}

		public void UpdateBestAppeal(int value)
		{
			bestAppeal_ = System.Math.Max(bestAppeal_, value);
		}

		public void UpdateBestCapacity(int value)
		{
			bestCapacity_ = System.Math.Max(bestCapacity_, value);
		}

		public void UpdateBestPrice(int value)
		{
			bestPrice_ = System.Math.Max(bestPrice_, value);
		}

		/// <summary>Writes the flags, state, level, counts, records and item bonuses.</summary>
		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteInt(bytes, state_);
			StreamUtil.WriteBoolean(bytes, visible_);
			StreamUtil.WriteBoolean(bytes, new_);
			StreamUtil.WriteInt(bytes, lv_);
			StreamUtil.WriteInt(bytes, refCount_);
			StreamUtil.WriteInt(bytes, makeCount_);
			StreamUtil.WriteInt(bytes, salesCount_);
			StreamUtil.WriteInt(bytes, bestPopularity_);
			StreamUtil.WriteInt(bytes, bestAppeal_);
			StreamUtil.WriteInt(bytes, bestCapacity_);
			StreamUtil.WriteInt(bytes, bestPrice_);
			WriteItemBonus(bytes);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("cloth " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			state_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
			new_ = StreamUtil.ReadBoolean(bytes);
			lv_ = StreamUtil.ReadInt(bytes);
			refCount_ = StreamUtil.ReadInt(bytes);
			makeCount_ = StreamUtil.ReadInt(bytes);
			salesCount_ = StreamUtil.ReadInt(bytes);
			bestPopularity_ = StreamUtil.ReadInt(bytes);
			bestAppeal_ = StreamUtil.ReadInt(bytes);
			bestCapacity_ = StreamUtil.ReadInt(bytes);
			bestPrice_ = StreamUtil.ReadInt(bytes);
			ReadItemBonus(bytes);
		}
	}
}
