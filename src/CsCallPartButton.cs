/// <summary>
/// On click, destroys the root object of this button's hierarchy; Start caches the CsBlocknText on
/// Crayg.
/// </summary>
public class CsCallPartButton : UnityEngine.MonoBehaviour {
	CsBlocknText csBlocknText;

	void Start() {
		csBlocknText = UnityEngine.GameObject.Find("Crayg").GetComponent<CsBlocknText>();
	}

	void ButtonClick() {
		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
	}
}
