using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>
	/// A plan for the shop, most often asked for by a customer. It appears once its character
	/// meets the condition of its row.
	/// </summary>
	public class RequestData : BaseData
	{
		/// <summary>The name; &lt;0&gt; stands for the asking character's last name.</summary>
		public string name_;
		/// <summary>Kind of plan (2 a coordinate asked for by a customer).</summary>
		public int type_;
		/// <summary>The asking character, an index into characters_.</summary>
		public int chara_;
		/// <summary>0 none, 1 offered, 2 running, 3 done.</summary>
		public int state_;
		public long price_;
		public bool visible_, new_;
		/// <summary>The coordinate asked for, or null.</summary>
		public Coordinate coordinate_;
		/// <summary>What the character must reach: 0 visits, 1 satisfaction, 2 love.</summary>
		public int conditionType_;
		public int conditionValue_;

		private int coordinateId_;
		/// <summary>The floor, stage (stages_) and floor type (floorData_) the plan works on, -1 none.</summary>
		private int floor_, stage_, floorData_;

		/// <summary>
		/// Row: id, name, type, chara, price, coordinate (-1 none), conditionType, conditionValue,
		/// floor, stage, floorData (-1 none).
		/// </summary>
		public RequestData(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			type_ = int.Parse(row[2]);
			chara_ = int.Parse(row[3]);
			price_ = long.Parse(row[4]);
			coordinateId_ = int.Parse(row[5]);
			conditionType_ = int.Parse(row[6]);
			conditionValue_ = int.Parse(row[7]);
			floor_ = int.Parse(row[8]);
			stage_ = int.Parse(row[9]);
			floorData_ = int.Parse(row[10]);
		}

		/// <summary>Resolves the coordinate.</summary>
		public void Link()
		{
			coordinate_ = coordinateId_ >= 0 ? apdat_.coordinates_[coordinateId_] : null;
		}

		public int GetFloor()
		{
			return floor_;
		}

		public int GetStageID()
		{
			return stage_;
		}

		public int GetFloorDataID()
		{
			return floorData_;
		}

		public Coordinate GetCoordinate()
		{
			return coordinate_;
		}

		/// <summary>The plan runs (state 2); a price above 0 is paid as a special expense.</summary>
		public void Start()
		{
			state_ = 2;
			new_ = false;
			if(price_ > 0)
			{
				apdat_.SubMoney(4, price_);
			}
		}

		/// <summary>
		/// The plan ends: done (state 3), counted among the plans carried out (save_.ints[63]; a
		/// stage event also among the events held, ints[64]), and the asking character loves the
		/// shop a point more; or offered again.
		/// </summary>
		public void Finish(bool success)
		{
			state_ = success ? 3 : 1;
			if(success)
			{
				apdat_.save_.ints[63]++;
				apdat_.save_.ints[64] += type_ == 1 ? 1 : 0;
			}
			if(success && chara_ >= 0)
			{
				Character chara = apdat_.characters_[chara_];
				chara.love_ = System.Math.Min(10, chara.love_ + 1);
			}
		}

		public string GetName()
		{
			if(chara_ < 0)
			{
				return name_;
			}
			return name_.Replace("<0>", apdat_.characters_[chara_].lastName_);
		}

		/// <summary>
		/// Whether the character is the one asking and has reached the condition (visits,
		/// satisfaction or love at least conditionValue_); it then Appears.
		/// </summary>
		public bool CheckAppearCondition(Character chara)
		{
			if(chara.id_ != chara_)
			{
				return false;
			}
			int value;
			if(conditionType_ == 0)
			{
				value = chara.visitCount_;
			}
			else if(conditionType_ == 1)
			{
				value = chara.satisfaction_;
			}
			else
			{
				value = chara.love_;
			}
			if(value < conditionValue_)
			{
				return false;
			}
			Appear();
			return true;
		}

		/// <summary>A request not offered yet is offered (visible and new), and its notice queued.</summary>
		public void Appear()
		{
			if(state_ == 0)
			{
				state_ = 1;
				visible_ = true;
				new_ = true;
				apdat_.AddEventForm(new form.SubForm(form.SubForm.TYPE_REQUEST_DETAIL) { request_ = this, value_ = -1 });
			}
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteInt(bytes, state_);
			StreamUtil.WriteBoolean(bytes, visible_);
			StreamUtil.WriteBoolean(bytes, new_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("request " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			state_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
			new_ = StreamUtil.ReadBoolean(bytes);
		}
	}
}
