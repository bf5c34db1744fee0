using System.Collections.Generic;

namespace java.util {
	/// <summary>A growable list of objects, as Java's Vector.</summary>
	public class Vector {
		private readonly List<object> list_ = new List<object>();

		public int Size() { return list_.Count; }

		public object ElementAt(int index) { return list_[index]; }

		public object FirstElement() { return list_[0]; }

		public object LastElement() { return list_[list_.Count - 1]; }

		public void AddElement(object o) { list_.Add(o); }

		/// <summary>Inserts o at index, moving the later elements up.</summary>
		public void InsertElementAt(object o, int index) { list_.Insert(index, o); }

		public bool RemoveElement(object o) { return list_.Remove(o); }

		public void RemoveElementAt(int index) { list_.RemoveAt(index); }

		public void RemoveAllElements() { list_.Clear(); }

		/// <summary>The first index of o, or -1.</summary>
		public int IndexOf(object o) { return list_.IndexOf(o); }
	}
}
