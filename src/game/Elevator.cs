using bririlin.unity.util;
using java.io;
using java.util;

namespace game
{
	/// <summary>
	/// The elevator between floors. Each floor it serves has its hall (route node type 2) and car
	/// (type 3) in the floor layout. Callers ask for a floor with Call; Update moves the car to the
	/// oldest call and opens the doors there for OPEN_FRAME steps.
	/// </summary>
	public class Elevator
	{
		/// <summary>Car travel between two floors, in steps.</summary>
		public const int FLOOR_HEIGHT = 40;
		/// <summary>Steps the doors stay open.</summary>
		public const int OPEN_FRAME = 40;

		public const int STATE_WAIT = 0;
		public const int STATE_MOVE = 1;
		public const int STATE_OPEN = 2;

		/// <summary>Floors served, lowest first.</summary>
		public int[] floors_ = new int[0];
		/// <summary>The floor the car is at; while it moves, the floor just below it.</summary>
		public int floor_;
		/// <summary>Car height: floor_ * FLOOR_HEIGHT when it stands at a floor.</summary>
		public int position_;
		/// <summary>0 waiting with closed doors, 1 moving, 2 doors open.</summary>
		public int state_;
		public int frame_;
		/// <summary>Requested floors (int), oldest first.</summary>
		public Vector calls_ = new Vector();

		/// <summary>Reads back what Serialize wrote.</summary>
		public Elevator(ByteArrayInputStream bytes)
		{
			this.Deserialize(bytes);
		}

		/// <summary>An elevator serving the given floors; the car starts at the lowest.</summary>
		public Elevator(int[] floors)
		{
			this.floors_ = (int[])floors.Clone();
			System.Array.Sort(this.floors_);
			this.floor_ = this.floors_[0];
			this.position_ = this.floor_ * FLOOR_HEIGHT;
		}

		public bool IsServing(int floor)
		{
			for (int i = 0; i < this.floors_.Length; i++)
			{
				if (this.floors_[i] == floor)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>Asks the car to come to a floor it serves; a repeated call is kept once.</summary>
		public void Call(int floor)
		{
			if (!this.IsServing(floor) || this.calls_.IndexOf(floor) >= 0)
			{
				return;
			}
			this.calls_.AddElement(floor);
		}

		/// <summary>Whether the car stands at the floor with its doors open.</summary>
		public bool IsOpen(int floor)
		{
			return this.state_ == STATE_OPEN && this.floor_ == floor;
		}

		public void Update()
		{
			this.frame_++;
			if (this.state_ == STATE_OPEN)
			{
				if (this.frame_ >= OPEN_FRAME)
				{
					this.state_ = STATE_WAIT;
					this.frame_ = 0;
				}
				return;
			}
			if (this.calls_.Size() == 0)
			{
				this.state_ = STATE_WAIT;
				return;
			}
			int target = (int)this.calls_.FirstElement();
			int goal = target * FLOOR_HEIGHT;
			if (this.position_ < goal)
			{
				this.position_++;
			}
			else if (this.position_ > goal)
			{
				this.position_--;
			}
			if (this.position_ == goal)
			{
				// Every call for this floor is answered by the one stop.
				this.floor_ = target;
				while (this.calls_.RemoveElement(target))
				{
				}
				this.state_ = STATE_OPEN;
				this.frame_ = 0;
				return;
			}
			this.state_ = STATE_MOVE;
			this.floor_ = this.position_ / FLOOR_HEIGHT;
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, this.floors_.Length);
			for (int i = 0; i < this.floors_.Length; i++)
			{
				StreamUtil.WriteInt(bytes, this.floors_[i]);
			}
			StreamUtil.WriteInt(bytes, this.floor_);
			StreamUtil.WriteInt(bytes, this.position_);
			StreamUtil.WriteInt(bytes, this.state_);
			StreamUtil.WriteInt(bytes, this.frame_);
			StreamUtil.WriteInt(bytes, this.calls_.Size());
			for (int i = 0; i < this.calls_.Size(); i++)
			{
				StreamUtil.WriteInt(bytes, (int)this.calls_.ElementAt(i));
			}
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			this.floors_ = new int[StreamUtil.ReadInt(bytes)];
			for (int i = 0; i < this.floors_.Length; i++)
			{
				this.floors_[i] = StreamUtil.ReadInt(bytes);
			}
			this.floor_ = StreamUtil.ReadInt(bytes);
			this.position_ = StreamUtil.ReadInt(bytes);
			this.state_ = StreamUtil.ReadInt(bytes);
			this.frame_ = StreamUtil.ReadInt(bytes);
			this.calls_.RemoveAllElements();
			for (int length = StreamUtil.ReadInt(bytes), i = 0; i < length; i++)
			{
				this.calls_.AddElement(StreamUtil.ReadInt(bytes));
			}
		}
	}
}
