/// <summary>
/// Quits the application through Unity's Application.Quit when the click handler runs.
/// </summary>
public class CsApplicationQuit : UnityEngine.MonoBehaviour {
	public void ButtonClick() {
		UnityEngine.Application.Quit();
	}
}
