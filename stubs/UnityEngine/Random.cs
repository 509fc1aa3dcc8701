// Stand-in for UnityEngine.Random (not the real Unity engine): seeded pseudo-random numbers.
namespace UnityEngine {
	public static class Random {
		static System.Random rng = new System.Random(0);
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static float value => (float)rng.NextDouble();
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
		public static Quaternion rotation {
			get {
				float u = value, v = value * 2f * Mathf.PI, w = value * 2f * Mathf.PI, a = Mathf.Sqrt(1f - u), b = Mathf.Sqrt(u);
				return new Quaternion(a * Mathf.Sin(v), a * Mathf.Cos(v), b * Mathf.Sin(w), b * Mathf.Cos(w));
			}
		}
	}
}
