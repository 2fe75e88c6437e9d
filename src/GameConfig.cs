/// <summary>
/// Game-wide constants.
/// </summary>
public static class GameConfig
{
	/// <summary>
	/// Level at which the winter (DLC) location opens.
	/// </summary>
	public const int MinDlcLevel = 10;
}
