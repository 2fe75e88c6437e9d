// Stand-in for UnityEngine.Screen, QualitySettings and Gizmos (screen size and dpi, quality choice, editor gizmos).

namespace UnityEngine
{
	// 1280x720 landscape; dpi 0 means "unknown", as on devices that cannot report it. The host may change them.
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 0f;
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
