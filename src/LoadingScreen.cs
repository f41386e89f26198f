using UnityEngine;

/// <summary>
/// Thin wrapper that forwards to CsBlocknText on the same object. It must not be called before
/// Start has cached that component.
/// </summary>
public class LoadingScreen : MonoBehaviour {
    // Use this for initialization

    CsBlocknText csBlocknText;

	void Start () {
        csBlocknText = gameObject.GetComponent<CsBlocknText>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Load(string text, bool textflag, bool flag)
    {
        csBlocknText.BlocknText(text, textflag, flag);
    }

    public void End()
    {
        csBlocknText.BlocknTextDelete();
    }

}
