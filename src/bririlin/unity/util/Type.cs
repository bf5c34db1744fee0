namespace bririlin.unity.util {
	/// <summary>
	/// The framework's type helpers. The game uses none of them; a form names this class in an
	/// alias only so that "Type" there does not mean System.Type.
	/// </summary>
	public static class Type {
	}
}
