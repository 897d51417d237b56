/// <summary>
/// Two static sound flags: sound on and not muted by default.
/// </summary>
public class GameManager {
	public static bool isSoundOn = true;
	public static bool isMute = false;
}
