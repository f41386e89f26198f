/*
 * On click, if a target is set, sends OnGuestLogin to it and then destroys this object's whole
 * root hierarchy.
 */
using UnityEngine;

public class CsGuest : MonoBehaviour {

    [HideInInspector]
    public GameObject m_obReciveTarget;

    void ButtonClick()
    {
        if (m_obReciveTarget != null)
        {
            m_obReciveTarget.SendMessage("OnGuestLogin", SendMessageOptions.DontRequireReceiver);
			
            Destroy(this.gameObject.transform.root.gameObject);
        }
    }
}
