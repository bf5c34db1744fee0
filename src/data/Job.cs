using bririlin.unity.util;
using java.io;

namespace data
{
	/// <summary>A clerk's job, with its uniform.</summary>
	public class Job : BaseData
	{
		public string name_;
		/// <summary>Known to the player, and not yet seen in the job list.</summary>
		public bool visible_, new_;
		/// <summary>Times a clerk has changed to this job.</summary>
		public int changeJobCount_;
		/// <summary>Event run the first time a clerk changes to this job, -1 none.</summary>
		public int changeJobEvent_;
		/// <summary>Uniform images, -1 keeps the clerk's own.</summary>
		public int bodyUpper_, bodyLower_;
		/// <summary>The clerk level that earns this job by promotion; -1 for jobs of customers.</summary>
		public int level_;

		/// <summary>Row: id, name, bodyUpper, bodyLower, changeJobEvent, visible (0/1).</summary>
		public Job(string[] row)
		{
			id_ = int.Parse(row[0]);
			name_ = row[1];
			bodyUpper_ = int.Parse(row[2]);
			bodyLower_ = int.Parse(row[3]);
			changeJobEvent_ = int.Parse(row[4]);
			visible_ = row[5] == "1";
			level_ = int.Parse(row[6]);
		}

		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteInt(bytes, id_);
			StreamUtil.WriteInt(bytes, flag_);
			StreamUtil.WriteBoolean(bytes, visible_);
			StreamUtil.WriteBoolean(bytes, new_);
			StreamUtil.WriteInt(bytes, changeJobCount_);
		}

		public void Deserialize(ByteArrayInputStream bytes)
		{
			if(StreamUtil.ReadInt(bytes) != id_)
			{
				throw new System.IO.InvalidDataException("job " + id_);
			}
			flag_ = StreamUtil.ReadInt(bytes);
			visible_ = StreamUtil.ReadBoolean(bytes);
			new_ = StreamUtil.ReadBoolean(bytes);
			changeJobCount_ = StreamUtil.ReadInt(bytes);
		}
	}
}
