public class CsGameData
{
	/// <summary>
	/// The mode kept in classPlayer.mode; 0 is the stage mode.
	/// </summary>
	public enum PLAY_MODE
	{
		MODE_NORMAL = 0,
	};
}
