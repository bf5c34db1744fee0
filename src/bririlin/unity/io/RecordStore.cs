using System.IO;

namespace bririlin.unity.io {
	/// <summary>
	/// Records of bytes kept as files in the save folder (the engine's storage folder setting):
	/// store s, record r is the file "s_r.rec".
	/// </summary>
	public class RecordStore {
		private readonly int storeId_;

		private RecordStore(int storeId) {
			storeId_ = storeId;
		}

		public static RecordStore OpenRecordStore(int storeId) {
			Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
			return new RecordStore(storeId);
		}

		private static string PathOf(int storeId, int recordId) {
			return Path.Combine(UnityEngine.Application.persistentDataPath, storeId + "_" + recordId + ".rec");
		}

		/// <summary>The record's bytes, or null when it was never written.</summary>
		public static byte[] ReadRecord(int storeId, int recordId) {
			string path = PathOf(storeId, recordId);
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		public byte[] ReadRecord(int recordId) {
			return ReadRecord(storeId_, recordId);
		}

		public void WriteRecord(int recordId, byte[] data) {
			File.WriteAllBytes(PathOf(storeId_, recordId), data);
		}

		public void CloseRecordStore() {
		}
	}
}
