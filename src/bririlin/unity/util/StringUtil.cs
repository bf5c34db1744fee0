namespace bririlin.unity.util {
	/// <summary>Text helpers.</summary>
	public static class StringUtil {
		/// <summary>The template with each &lt;i&gt; replaced by the i-th of the tab-separated args.</summary>
		public static string Replace(string template, string args) {
			string[] a = args.Split('\t');
			for (int i = 0; i < a.Length; i++) template = template.Replace("<" + i + ">", a[i]);
			return template;
		}
	}
}
