using bririlin.unity.util;
using java.io;
using java.util;

using data;
using main;

namespace game
{
	/// <summary>
	/// 人間クラス
	/// </summary>
	public partial class Human
	{
		public const int TYPE_CUSTOMER = 0;
		public const int TYPE_CLERK = 1;
		public const int TYPE_CLEANER = 2;
		public const int TYPE_PASSER = 3;

		/// <summary>Not on the floor: nothing drawn.</summary>
		public const int STATE_OUT = 30;

		internal static AppData apdat_;
		internal static JRandom random_ = new JRandom();

		/// <summary>0 customer, 1 clerk, 2 cleaner, 3 passer.</summary>
		public int type_;
		public int state_;
		public int subState_;
		public Character chara_;
		public int bodyLower_ = -1, bodyUpper_ = -1, head_ = -1;
		/// <summary>Held item: a resCom_ sprite sheet index, -1 none.</summary>
		public int hand_ = -1;
		public int direction_;
		public float x_, y_;
		public int floor_;
		/// <summary>The floor a clerk is employed on.</summary>
		public int chargeFloor_ = -1;
		/// <summary>A dismissed clerk, removed once out of the shop.</summary>
		public bool dismissal_;
		public bool inShop_;

		public Human()
		{
			apdat_ = AppData.GetInstance();
			state_ = STATE_OUT;
		}

		public Human(Character chara) : this()
		{
			SetCharacter(chara);
		}

		/// <summary>Who this person is, and the clothes and face they wear.</summary>
		public void SetCharacter(Character chara)
		{
			chara_ = chara;
			head_ = chara.GetHead(true);
			bodyUpper_ = chara.GetBodyUpper(true);
			bodyLower_ = chara.GetBodyLower(true);
		}

		/// <summary>Makes this person a clerk of the floor; the clerk walks in when the shop opens.</summary>
		public void EmployClerk(int floor)
		{
			type_ = TYPE_CLERK;
			chargeFloor_ = floor;
			floor_ = floor;
			dismissal_ = false;
			chara_.new_ = false;
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, type_);
			StreamUtil.WriteInt(bytes, chara_ != null ? chara_.id_ : -1);
			StreamUtil.WriteInt(bytes, chargeFloor_);
			StreamUtil.WriteBoolean(bytes, dismissal_);
			StreamUtil.WriteInt(bytes, floor_);
		}

		/// <summary>Reads back what Serialize wrote; the person starts off the floor.</summary>
		public void Deserialize(ByteArrayInputStream bytes)
		{
			type_ = StreamUtil.ReadInt(bytes);
			int chara = StreamUtil.ReadInt(bytes);
			if (chara >= 0) SetCharacter(apdat_.characters_[chara]);
			chargeFloor_ = StreamUtil.ReadInt(bytes);
			dismissal_ = StreamUtil.ReadBoolean(bytes);
			floor_ = StreamUtil.ReadInt(bytes);
		}
	}
}
