using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>A clothing maker that supplies garments and can sign a contract with the shop.</summary>
	public class Maker : BaseData
	{
		public string name_;
		public int icon_;
		/// <summary>1 shows the marker beside its garments.</summary>
		public int state_;
		/// <summary>Known to the player.</summary>
		public bool visible_;
		public int friendship_;
		public int salesCount_;
		/// <summary>Pieces sold this year, on which its yearly bonus is paid.</summary>
		public int yearSalesCount_;
		public bool contract_;
		/// <summary>Price of the contract.</summary>
		public long contractPrice_;
		/// <summary>The yearly bonus paid on each piece sold.</summary>
		public long bonus_;
		/// <summary>The maker's person, an index into characters_.</summary>
		public int chara_;
		/// <summary>Event run when the contract is signed, -1 none.</summary>
		public int contractEvent_;

		/// <summary>Row: id, name, icon, contractPrice, visible (0/1), bonus, chara, contractEvent.</summary>
		public Maker(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			icon_ = int.Parse(row[2]);
			contractPrice_ = long.Parse(row[3]);
			visible_ = row[4] == "1";
			bonus_ = long.Parse(row[5]);
			chara_ = int.Parse(row[6]);
			contractEvent_ = int.Parse(row[7]);
		}

		/// <summary>Writes the flags, state, friendship, sales counts and contract.</summary>
		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteInt(bytes, state_);
			StreamUtil.WriteBoolean(bytes, visible_);
			StreamUtil.WriteInt(bytes, friendship_);
			StreamUtil.WriteInt(bytes, salesCount_);
			StreamUtil.WriteInt(bytes, yearSalesCount_);
			StreamUtil.WriteBoolean(bytes, contract_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("maker " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			state_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
			friendship_ = StreamUtil.ReadInt(bytes);
			salesCount_ = StreamUtil.ReadInt(bytes);
			yearSalesCount_ = StreamUtil.ReadInt(bytes);
			contract_ = StreamUtil.ReadBoolean(bytes);
		}
	}
}
