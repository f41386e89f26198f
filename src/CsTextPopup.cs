/*
 * Creates the lobby's popups from prefabs under Resources, sets their text and icons, and attaches
 * a button-handler component to each OK button by type name. Most builders store the new instance
 * in popup. Popup and GachaPopup first destroy the instance it holds, and afterwards set the open
 * flag that CsPopupCloseButton clears when it is destroyed. The active-point notification is kept
 * apart in m_obActive_popup and reused while it exists. Instances are placed at z -5 for text
 * popups, -4 for one confirmation text, -2 for gacha and -1 for the rest.
 */
using UnityEngine;
using System.Text;


public class CsTextPopup : MonoBehaviour {
    /// <summary>
    /// Item type codes matched in ActiveGiftPopup to choose which icon to show.
    /// </summary>
    private const string ITEM_CODE_GARNET = "ZA000";
    private const string ITEM_CODE_GOLD = "ZB000";
    private const string ITEM_CODE_CUBE = "ZC000";

    private GameObject popupResource;
	private GameObject gachaResource;
	private GameObject gachacode;
	
	[HideInInspector]
	public GameObject popup;
	
	public GameObject m_obActive_popup;
	private UILabel label;
	private UILabel label2;
	
	private bool m_bOpenPopup;

	public bool IsOpenPopup{
		set{
			this.m_bOpenPopup = value;
		}
		get{
			return this.m_bOpenPopup;
		}
	}

    /// <summary>
    /// With cancel false, the default, the cancel button is hidden. With script null or empty the
    /// OK button is hidden; otherwise it is shown and the component named by script is added to it,
    /// for example CsPopupCloseButton or CsGameQuitButton.
    /// </summary>
    public void Popup(string text, string script, bool cancel = false) {
        if (popup != null)
        {
            Destroy(popup);
        }


        popupResource = Resources.Load("Prefabs/Lobby/TextPopup") as GameObject;


        // Only this exact text takes the z -4 branch, which leaves the prefab's box colliders as
        // they are. Every other text enables all child box colliders as triggers.
        if (text.Equals("终止机甲酷跑吗？")) {
            popup = Instantiate(popupResource, new Vector3(0, -0.5f, -4), Quaternion.identity) as GameObject;
        } else {

            popup = Instantiate(popupResource, new Vector3(0, -0.5f, -5), Quaternion.identity) as GameObject;

            BoxCollider[] bcs = popup.GetComponentsInChildren<BoxCollider>();

            for (int i = 0; i < bcs.Length; ++i) {
                bcs[i].enabled = true;
                bcs[i].isTrigger = true;
            }

        }



        if (!cancel) {
            popup.transform.FindChild("Panel1/CancelButton").gameObject.SetActive(false);
        }

        label = popup.transform.FindChild("Panel2/Text").gameObject.GetComponent<UILabel>();
        label.text = text;

        if (string.IsNullOrEmpty(script)) {
            popup.transform.FindChild("Panel1/OKButton").gameObject.SetActive(false);
        } else {
            popup.transform.FindChild("Panel1/OKButton").gameObject.SetActive(true);
            popup.transform.FindChild("Panel1/OKButton").gameObject.AddComponent(script);
        }
        this.m_bOpenPopup = true;
    }

    /// <summary>
    /// Loads the prefab named by name from Prefabs/Lobby. Unlike Popup, it does not destroy an
    /// earlier popup or set the open flag, and the OK button always gets the script component.
    /// </summary>
    public void NonTextPopup(string name, string script, bool cancel) {

        popupResource = Resources.Load("Prefabs/Lobby/" + name) as GameObject;
        popup = Instantiate(popupResource, new Vector3(0, -0.5f, -1), Quaternion.identity) as GameObject;

        if (!cancel) {
            popup.transform.FindChild("Panel1/CancelButton").gameObject.SetActive(false);
        }
        popup.transform.FindChild("Panel1/OKButton").gameObject.AddComponent(script);
    }
	
	/// <summary>
	/// Same pattern as NonTextPopup with a fixed prefab; RecordPopup, ActivePointPopup and
	/// MissionPopup differ only in the prefab they load.
	/// </summary>
	public void CouponPopup(string script, bool cancel){
		popupResource = Resources.Load("Prefabs/Lobby/CouponPopup") as GameObject;
        popup = Instantiate(popupResource, new Vector3(0, -0.5f, -1), Quaternion.identity) as GameObject;
		
		if(!cancel){
			popup.transform.FindChild("Panel1/CancelButton").gameObject.SetActive(false);
		}
		popup.transform.FindChild("Panel1/OKButton").gameObject.AddComponent(script);
	}
	
	public void RecordPopup(string script, bool cancel){
		popupResource = Resources.Load("Prefabs/Lobby/RecordPopup") as GameObject;
        popup = Instantiate(popupResource, new Vector3(0, -0.5f, -1), Quaternion.identity) as GameObject;
		
		if(!cancel){
			popup.transform.FindChild("Panel1/CancelButton").gameObject.SetActive(false);
		}
		popup.transform.FindChild("Panel1/OKButton").gameObject.AddComponent(script);
	}

	public void ActivePointPopup(string script, bool cancel){
		popupResource = Resources.Load("Prefabs/Lobby/ActivePointPopup") as GameObject;
		popup = Instantiate(popupResource, new Vector3(0, -0.5f, -1), Quaternion.identity) as GameObject;

		if(!cancel){
			popup.transform.FindChild("Panel1/CancelButton").gameObject.SetActive(false);
		}
		popup.transform.FindChild("Panel1/OKButton").gameObject.AddComponent(script);
	}

	/// <summary>
	/// type picks one icon: ZA000 garnet, ZB000 gold, ZC000 cube. Any other code logs an error and
	/// shows no icon, but the popup is still built.
	/// </summary>
	public void ActiveGiftPopup(string type, string text, string num, string script, bool cancel = false){
        popupResource = Resources.Load("Prefabs/Lobby/TextPopup") as GameObject;
		popup = Instantiate(popupResource, new Vector3(0, -0.5f, -5), Quaternion.identity) as GameObject;

        switch (type) {
            case ITEM_CODE_GARNET:
                popup.transform.FindChild("Panel1/IconGarnet").gameObject.SetActive(true);
                break;
            case ITEM_CODE_GOLD:
                popup.transform.FindChild("Panel1/IconGold").gameObject.SetActive(true);
                break;
            case ITEM_CODE_CUBE:
                popup.transform.FindChild("Panel1/IconCube").gameObject.SetActive(true);
                break;
            default:
                Debug.LogError("type is miss match!!! type is === " + type);
                break;
        }
		
		if(!cancel){
			popup.transform.FindChild("Panel1/CancelButton").gameObject.SetActive(false);
		}
		
		label = popup.transform.FindChild("Panel2/Text").gameObject.GetComponent<UILabel>();
		// Moves the main text up 0.2 world units, while the TextNum label is switched on to show
		// num.
		label.gameObject.transform.position = new Vector3 (label.transform.position.x, label.transform.position.y + 0.2f, label.transform.position.z);
		label.text = text;
		
		label2 = popup.transform.FindChild("Panel2/TextNum").gameObject.GetComponent<UILabel>();
		label2.gameObject.SetActive(true);
		label2.text = num;
		
		popup.transform.FindChild("Panel1/OKButton").gameObject.AddComponent(script);
	}
	
	public void MissionPopup(string script, bool cancel){
		popupResource = Resources.Load("Prefabs/Lobby/MissionPopup") as GameObject;
        popup = Instantiate(popupResource, new Vector3(0, -0.5f, -1), Quaternion.identity) as GameObject;
		
		if(!cancel){
			popup.transform.FindChild("Panel1/CancelButton").gameObject.SetActive(false);
		}
		popup.transform.FindChild("Panel1/OKButton").gameObject.AddComponent(script);
	}
	
	/// <summary>
	/// Places the calendar lower, at y -1.2, and does no cancel button handling.
	/// </summary>
	public void CalendarPopup(string script){
		popupResource = Resources.Load("Prefabs/Lobby/CalendarPopup") as GameObject;
		popup = Instantiate(popupResource, new Vector3(0, -1.2f, -1), Quaternion.identity) as GameObject;
		popup.transform.FindChild("Panel1/OKButton").gameObject.AddComponent(script);
	}

	public void ActivePointNotification_Popup(string _strType, string _strPoint){
		// Builds a new notification only when none is held or the held object's name lacks
		// ActivePointNotification_Popup. Otherwise the existing one is reused and only its
		// contents change.
		if(null == m_obActive_popup || !m_obActive_popup.name.Contains("ActivePointNotification_Popup")){
			popupResource = Resources.Load("Prefabs/Lobby/ActivePointNotification_Popup") as GameObject;
			Vector3 p = Vector3.zero;
			m_obActive_popup = Instantiate(popupResource, p, Quaternion.identity) as GameObject;
			GameObject uiroot = GameObject.Find ("/UI Root (2D)/Camera");
			// Assigning parent keeps world scale, so the local scale is reset to one afterwards
			// under the UI camera.
			m_obActive_popup.transform.parent = uiroot.transform;
			m_obActive_popup.transform.localScale = Vector3.one;
		}
		ActivePointNotification_Popup ap_popup = m_obActive_popup.GetComponent<ActivePointNotification_Popup>();
		if(null == ap_popup){
			Debug.LogError("ActivePointNotification_Popup is null");
			return;
		}
		ap_popup.SetContents(_strType, _strPoint);
	}

	public void GachaPopup(string text, string code, string script, bool flag){
		if(popup != null){
			Destroy(popup);
		}
		
		StringBuilder sb = new StringBuilder();
		
		popupResource = Resources.Load("Prefabs/Lobby/GachaPopup") as GameObject;
		// Sets Ani on the loaded prefab itself before instantiating, so the new copy starts with
		// Ani shown when flag is true and hidden when false.
		popupResource.transform.FindChild("Panel1/Ani").gameObject.SetActive(flag);
		popup = Instantiate(popupResource, new Vector3(0, -0.5f, -2), Quaternion.identity) as GameObject;

		// A null code adds no icon. Otherwise the icon prefab at Prefabs/PartIcon/ plus code is
		// shrunk to 0.005 scale and moved, with its direct children, to the Popup layer. Its
		// children whose names contain Star are hidden, and it is parented to the popup.
		if(code != null){
			sb.Append("Prefabs/PartIcon/");
			sb.Append(code);
			gachaResource = Resources.Load(sb.ToString()) as GameObject;
			gachacode = Instantiate(gachaResource, new Vector3(-1, -0, 0), Quaternion.identity) as GameObject;
			gachacode.transform.localScale = new Vector3 (0.005f, 0.005f, 1f);
			gachacode.layer = LayerMask.NameToLayer ("Popup");
			foreach(Transform hi in gachacode.transform){
				if(null == hi){
					continue;
				}
				
				hi.gameObject.layer = LayerMask.NameToLayer ("Popup");
				if(hi.name.Contains ("Star")){
					hi.gameObject.SetActive(false);
				}
			}
			
			gachacode.transform.parent = popup.transform;
		}
	
		label = popup.transform.FindChild("Panel2/Text").gameObject.GetComponent<UILabel>();
		label.text = text;

		if(string.IsNullOrEmpty (script)) {
			popup.transform.FindChild("Panel1/OKButton").gameObject.SetActive(false);
		}else {
			popup.transform.FindChild("Panel1/OKButton").gameObject.SetActive(true);
			popup.transform.FindChild("Panel1/OKButton").gameObject.AddComponent(script);
		}
		this.m_bOpenPopup = true;
	}
}
