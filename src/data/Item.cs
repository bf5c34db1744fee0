using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>An item the shop holds and uses on clerks, clothes or fixtures.</summary>
	public class Item : BaseData
	{
		/// <summary>
		/// The group of each type: 0 used at once, 1 on a clerk, 2 on a fixture model, 3 on a cloth.
		/// Types: 0 cloth popularity, 1-4 clerk charisma, sense, repair, speed, 5 cloth appeal, 6 clerk
		/// love, 7 a talent, 8-9 model popularity, appeal, 10 cloth price, 11 model price, 12 topic.
		/// </summary>
		public static int[] ITEM_GROUP = { 3, 1, 1, 1, 1, 3, 1, 1, 2, 2, 3, 2, 0 };

		public string name_, explain_;
		/// <summary>What it works on (7 teaches a clerk a talent).</summary>
		public int type_;
		public int count_;
		public bool visible_, new_;
		/// <summary>How much one use raises.</summary>
		public int value_;

		/// <summary>Row: id, name, type, count, visible (0/1), explain, value.</summary>
		public Item(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			type_ = int.Parse(row[2]);
			count_ = int.Parse(row[3]);
			visible_ = row[4] == "1";
			explain_ = row[5];
			value_ = int.Parse(row[6]);
		}

		public void CountUp(int n)
		{
			count_ += n;
		}

		/// <summary>Uses up n, down to no less than 0.</summary>
		public void CountDown(int n)
		{
			count_ -= n;
			if(count_ < 0)
			{
				count_ = 0;
			}
		}

		/// <summary>Uses an item of group 0.</summary>
		public void ExecItem()
		{
			apdat_.AddTopic(value_);
		}

		/// <summary>Uses an item on a clerk (a character id), a fixture model or a cloth (their ids), by its group.</summary>
		public void ExecItem(int id)
		{
			int v = value_;
			if(ITEM_GROUP[type_] == 1)
			{
				Character chara = apdat_.characters_[id];
				if(type_ == 1) chara.itemBonusCharisma_ += v;
				else if(type_ == 2) chara.itemBonusSense_ += v;
				else if(type_ == 3) chara.itemBonusRepair_ += v;
				else if(type_ == 4) chara.itemBonusSpeed_ += v;
				else chara.love_ = System.Math.Min(10, chara.love_ + v);
				chara.UpdateParameter();
				apdat_.UpdateClerkParamAverage();
				return;
			}
			if(ITEM_GROUP[type_] == 2)
			{
				ChipModel model = apdat_.models_[id];
				if(type_ == 8) model.itemBonusPopularity_ += v;
				else if(type_ == 9) model.itemBonusAppeal_ += v;
				else model.itemBonusPrice_ += v;
			}
			else
			{
				Cloth cloth = apdat_.clothes_[id];
				if(type_ == 0) cloth.itemBonusPopularity_ += v;
				else if(type_ == 5) cloth.itemBonusAppeal_ += v;
				else cloth.itemBonusPrice_ += v;
			}
			for(int i = 0;i < apdat_.allEquipments_.Size();i++)
			{
				((game.MapChip)apdat_.allEquipments_.ElementAt(i)).UpdateParameters();
			}
		}

		/// <summary>Teaches a talent: args are the character id and the talent id.</summary>
		public void ExecItem(int[] args)
		{
			Character chara = apdat_.characters_[args[0]];
			chara.AddTalent(apdat_.talents_[args[1]]);
			chara.UpdateParameter();
			apdat_.UpdateClerkParamAverage();
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteBoolean(bytes, visible_);
			StreamUtil.WriteBoolean(bytes, new_);
			StreamUtil.WriteInt(bytes, count_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("item " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
			new_ = StreamUtil.ReadBoolean(bytes);
			count_ = StreamUtil.ReadInt(bytes);
		}
	}
}
