/// <summary>
/// Values that live across scene loads.
/// </summary>
public static class CoreConfig
{
	/// <summary>
	/// The location the loading scene goes on to; also tells which location is being played.
	/// </summary>
	public static string NextScene;
}
