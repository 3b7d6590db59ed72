// Stand-in for Unity's UNET SyncList, SyncListInt and SyncListBool: a list that reports each change to its Callback.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Networking {
	public class SyncList<T> : IList<T> {
		public enum Operation { OP_ADD, OP_CLEAR, OP_INSERT, OP_REMOVE, OP_REMOVEAT, OP_SET, OP_DIRTY }

		public delegate void SyncListChanged(Operation op, int itemIndex);

		public SyncListChanged Callback;
		List<T> items = new List<T>();

		public int Count { get { return items.Count; } }
		public bool IsReadOnly { get { return false; } }

		public T this[int index] {
			get { return items[index]; }
			set {
				if (!EqualityComparer<T>.Default.Equals(items[index], value)) {
					items[index] = value;
					Changed(Operation.OP_SET, index);
				}
			}
		}

		public void Add(T item) {
			items.Add(item);
			Changed(Operation.OP_ADD, items.Count - 1);
		}

		public void Insert(int index, T item) {
			items.Insert(index, item);
			Changed(Operation.OP_INSERT, index);
		}

		public bool Remove(T item) {
			int index = items.IndexOf(item);
			if (index < 0) {
				return false;
			}
			items.RemoveAt(index);
			Changed(Operation.OP_REMOVE, index);
			return true;
		}

		public void RemoveAt(int index) {
			items.RemoveAt(index);
			Changed(Operation.OP_REMOVEAT, index);
		}

		public void Clear() {
			items.Clear();
			Changed(Operation.OP_CLEAR, 0);
		}

		public bool Contains(T item) {
			return items.Contains(item);
		}

		public int IndexOf(T item) {
			return items.IndexOf(item);
		}

		public void CopyTo(T[] array, int index) {
			items.CopyTo(array, index);
		}

		public IEnumerator<T> GetEnumerator() {
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		/// <summary>
		/// Changes reach only Callback on this instance here; Unity's networked SyncList also sends
		/// them between server and clients.
		/// </summary>
		void Changed(Operation op, int index) {
			if (Callback != null) {
				Callback(op, index);
			}
		}
	}

	public class SyncListInt : SyncList<int> {
	}

	public class SyncListBool : SyncList<bool> {
	}
}
