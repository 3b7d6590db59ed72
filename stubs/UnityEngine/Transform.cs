// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, positions, sizes and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		[SerializeField] Vector3 localPosition;
		[SerializeField] Vector3 _localScale = new Vector3(1, 1, 1);

		public Transform parent { get; private set; }

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public IEnumerator GetEnumerator() {
			return new List<Transform>(children).GetEnumerator();
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true) {
			Vector3 world = position;
			if (parent != null) parent.children.Remove(this);
			else Loop.roots.Remove(gameObject);
			parent = newParent;
			if (parent != null) parent.children.Add(this);
			else if (!gameObject.prefab) Loop.roots.Add(gameObject);
			if (worldPositionStays) position = world;
			Loop.Refresh(gameObject);
		}

		internal void Detach() {
			if (parent != null) parent.children.Remove(this);
			else Loop.roots.Remove(gameObject);
		}

		/// <summary>
		/// World position here only adds the parents' positions and ignores their rotation and
		/// scale, which Unity applies.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 localScale {
			get { return _localScale; }
			set { _localScale = value; }
		}

		internal Vector2 local2D {
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public class RectTransform : Transform {
		[SerializeField] Vector2 _sizeDelta = new Vector2(100, 100);

		public Vector2 anchoredPosition {
			get { return local2D; }
			set { local2D = value; }
		}

		public Vector2 sizeDelta {
			get { return _sizeDelta; }
			set { _sizeDelta = value; }
		}

		/// <summary>
		/// Always centred with exactly sizeDelta as its size, whereas Unity places the rect by the
		/// pivot and widens it by the spread between the anchors.
		/// </summary>
		public Rect rect {
			get { return new Rect(-_sizeDelta.x / 2, -_sizeDelta.y / 2, _sizeDelta.x, _sizeDelta.y); }
		}
	}
}
