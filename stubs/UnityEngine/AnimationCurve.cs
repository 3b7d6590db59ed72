// Stand-in for UnityEngine.AnimationCurve and Keyframe: Hermite interpolation between keys, clamped outside them.
namespace UnityEngine {
	public struct Keyframe {
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value, float inTangent = 0, float outTangent = 0) {
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve {
		Keyframe[] _keys;

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		public Keyframe[] keys {
			get { return (Keyframe[])_keys.Clone(); }
			set {
				_keys = (Keyframe[])value.Clone();
				System.Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		/// <summary>
		/// Always clamps outside the keys and has no tangent weights here; Unity's curve also
		/// offers other wrap modes and weighted tangents.
		/// </summary>
		public float Evaluate(float time) {
			if (_keys.Length == 0) return 0;
			if (time <= _keys[0].time) return _keys[0].value;
			for (int i = 1; i < _keys.Length; i++) {
				if (time > _keys[i].time) continue;
				Keyframe a = _keys[i - 1], b = _keys[i];
				float dt = b.time - a.time;
				float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt
					+ (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
			}
			return _keys[_keys.Length - 1].value;
		}
	}
}
