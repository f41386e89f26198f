/// <summary>
/// Manages a blocking overlay. BlocknText instantiates the BlacknText prefab, shows its text,
/// toggles the loading icon and the off panel, and can set a preset message. BlocknTextDelete
/// destroys the overlay. isConnecting is true from a BlocknText call until BlocknTextDelete runs.
/// Dot cycles a dot suffix on the overlay's label.
/// </summary>
public class CsBlocknText : UnityEngine.MonoBehaviour {
	UnityEngine.GameObject blockntext;
	public bool isConnecting;
	UILabel label;
	string dotdotdot = ".";
	string texttexttext = ".";

	/// <summary>
	/// Only "Data" and "Login" pick a preset message; any other text, including the empty default,
	/// leaves the prefab's label text unchanged. Each call instantiates a new overlay and
	/// overwrites the blockntext reference.
	/// </summary>
	public void BlocknText(string text = "", bool iconflag = true, bool offlag = false) {
		isConnecting = true;
		blockntext = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Lobby/BlacknText"), 
		                                                                    new UnityEngine.Vector3(0.0f, -0.5f, -5.0f), UnityEngine.Quaternion.identity);
		blockntext.transform.FindChild("Panel2/Text").gameObject.SetActive(true);
		blockntext.transform.FindChild("Panel2/Loading").gameObject.SetActive(iconflag);
		blockntext.transform.FindChild("Panel1/Off").gameObject.SetActive(offlag);
		label = blockntext.transform.FindChild("Panel2/Text").gameObject.GetComponent<UILabel>();
		if(text.Equals("Data")) {
			label.text = "机甲酷跑数据加载中。\n不在WiFi环境的情况下会产生流量费。";
		}
		else if(text.Equals("Login")) {
			label.text = "正在连接地区防卫司令部。";
		}
	}

	/// <summary>
	/// Waits one frame, then steps dotdotdot from "." to ".." to "..." to "" and back to ".", and
	/// writes texttexttext plus the suffix to the label. After 0.1 s it restarts itself by name, so
	/// it repeats until stopped. label is assigned only in BlocknText, so that must run first.
	/// </summary>
	System.Collections.IEnumerator Dot() {
		yield return null;
		switch(dotdotdot) {
		case "...":
			dotdotdot = string.Empty;
			label.text = texttexttext + dotdotdot;
			break;
		case "":
			dotdotdot = ".";
			label.text = texttexttext + dotdotdot;
			break;
		case ".":
			dotdotdot = "..";
			label.text = texttexttext + dotdotdot;
			break;
		case "..":
			dotdotdot = "...";
			label.text = texttexttext + dotdotdot;
			break;
		}
		
		yield return new UnityEngine.WaitForSeconds(0.1f);
		StartCoroutine("Dot");
	}

	/// <summary>
	/// With no overlay present, only isConnecting is cleared.
	/// </summary>
	public void BlocknTextDelete() {
		if(blockntext != null) {
			UnityEngine.Object.Destroy(blockntext);
		}
		isConnecting = false;
	}
}
