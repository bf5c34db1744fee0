namespace java.lang {
	/// <summary>Java's Thread: the game only sleeps.</summary>
	public class JThread {
		public static void Sleep(long millis) {
			System.Threading.Thread.Sleep((int)millis);
		}
	}

	/// <summary>JThread by its Java name, which the game's aliases use.</summary>
	public class Thread : JThread {
	}
}
