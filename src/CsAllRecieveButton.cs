/// <summary>
/// On click, sets postnum on the ReceivePost found on MailManager to "0", starts its Work coroutine
/// by name, then destroys this button's root popup.
/// </summary>
public class CsAllRecieveButton : UnityEngine.MonoBehaviour {
	ReceivePost receivePost;

	void Start() {
		receivePost = UnityEngine.GameObject.Find("MailManager").GetComponent<ReceivePost>();
	}
	void Update() {
	}

	void ButtonClick() {
		receivePost.postnum = "0";
		receivePost.StartCoroutine("Work");

		UnityEngine.Object.Destroy(gameObject.transform.root.gameObject);
	}
}
