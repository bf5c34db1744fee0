using bririlin.unity.util;
using java.io;

namespace game
{
	/// <summary>
	/// A script waiting to run: at game hour hour_ (or at once when -1), after wait_ more steps,
	/// delay script delayId_ runs with args_, argi_ from line line_, ridden by character rideChara_.
	/// </summary>
	public class DelayEvent
	{
		/// <summary>Game hour to wait for, -1 none.</summary>
		public int hour_ = -1;
		/// <summary>Steps left after the hour is reached.</summary>
		public int wait_;
		public int rideChara_;
		public int delayId_;
		public string args_;
		public int[] argi_;
		public int line_;

		/// <summary>Reads back what Serialize wrote.</summary>
		public DelayEvent(ByteArrayInputStream bytes)
		{
			this.Deserialize(bytes);
		}

		public DelayEvent(int hour, int wait, int rideChara, int delayId, string args, int[] argi, int line)
		{
			this.hour_ = hour;
			this.wait_ = wait;
			this.rideChara_ = rideChara;
			this.delayId_ = delayId;
			this.args_ = args;
			this.argi_ = argi;
			this.line_ = line;
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, this.hour_);
			StreamUtil.WriteInt(bytes, this.wait_);
			StreamUtil.WriteInt(bytes, this.rideChara_);
			StreamUtil.WriteInt(bytes, this.delayId_);
			StreamUtil.WriteString(bytes, this.args_);
			// A null argi_ is stored as length -1.
			if (this.argi_ == null)
			{
				StreamUtil.WriteInt(bytes, -1);
			}
			else
			{
				StreamUtil.WriteInt(bytes, this.argi_.Length);
				for (int i = 0; i < this.argi_.Length; i++)
				{
					StreamUtil.WriteInt(bytes, this.argi_[i]);
				}
			}
			StreamUtil.WriteInt(bytes, this.line_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			this.hour_ = StreamUtil.ReadInt(bytes);
			this.wait_ = StreamUtil.ReadInt(bytes);
			this.rideChara_ = StreamUtil.ReadInt(bytes);
			this.delayId_ = StreamUtil.ReadInt(bytes);
			this.args_ = StreamUtil.ReadString(bytes);
			int length = StreamUtil.ReadInt(bytes);
			if (length < 0)
			{
				this.argi_ = null;
			}
			else
			{
				this.argi_ = new int[length];
				for (int i = 0; i < length; i++)
				{
					this.argi_[i] = StreamUtil.ReadInt(bytes);
				}
			}
			this.line_ = StreamUtil.ReadInt(bytes);
		}
	}
}
