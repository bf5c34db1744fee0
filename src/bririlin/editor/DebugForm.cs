using bririlin.unity.form;

namespace bririlin.editor {
	/// <summary>The debug build's tool form; a release build (Config.DEBUG false) never opens it. It shows nothing here.</summary>
	public class DebugForm : FormBase {
	}
}
