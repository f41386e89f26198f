using UnityEngine;

/// <summary>
/// Collects one mail. The postnum comes from the parent row's name, which ShowMail sets.
/// </summary>
public class UIRecieveButton : MonoBehaviour {

    ReceivePost receivePost;

    // Use this for initialization
    void Start () {
        receivePost = GameObject.Find("MailManager").GetComponent<ReceivePost>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void ButtonClick()
    {
        // postnum is set before the coroutine starts, so Work sees the right mail.
        receivePost.postnum = gameObject.transform.parent.gameObject.name;
        receivePost.StartCoroutine("Work");
        // 수령-> 클리어됨으로 변경
        Destroy(gameObject.transform.parent.gameObject);
    }

}
