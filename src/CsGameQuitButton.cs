/// <summary>
/// Ends the app by killing the current process rather than through Application.Quit.
/// </summary>
public class CsGameQuitButton : UnityEngine.MonoBehaviour {
	void ButtonClick() {
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
}
