using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>A rival shop in the sales ranking.</summary>
	public class RankingData : BaseData
	{
		public string name_;
		/// <summary>Its sales.</summary>
		public long sales_;
		/// <summary>Monthly growth of its sales, in percent.</summary>
		public int growth_;
		/// <summary>Its place in the last ranking, 0 the top; -1 not ranked yet.</summary>
		public int rank_;

		/// <summary>Row: id, name, sales, growth.</summary>
		public RankingData(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			sales_ = long.Parse(row[2]);
			growth_ = int.Parse(row[3]);
			rank_ = -1;
		}

		/// <summary>The game month (year * 12 + month) the sales stand for; -1 before the first update.</summary>
		private int month_ = -1;

		/// <summary>Each step: when a new month has begun, the sales grow by growth_ percent.</summary>
		public void Update()
		{
			int month = apdat_.save_.ints[4] * 12 + apdat_.save_.ints[5];
			if (month_ != -1 && month != month_) sales_ += sales_ * growth_ / 100;
			month_ = month;
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteLong(bytes, sales_);
			StreamUtil.WriteInt(bytes, rank_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("ranking " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			sales_ = StreamUtil.ReadLong(bytes);
			rank_ = StreamUtil.ReadInt(bytes);
		}
	}
}
