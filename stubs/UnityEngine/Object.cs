// Stand-in for UnityEngine.Object: names, destroyed objects that compare equal to null, Instantiate and Destroy.
namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name = "";

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Cloner.Copy(original);
		}

		public static Object Instantiate(Object original) {
			return Cloner.Copy(original);
		}

		public static void Destroy(Object obj) {
			Loop.Destroy(obj);
		}

		/// <summary>
		/// Gives the type's short name, as "Cube (GameObject)", where Unity gives the full name, as
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}
	}
}
