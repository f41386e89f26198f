/*
 * Sets the assigned label to fixed text whenever this object is enabled.
 */
using UnityEngine;

public class CsAdpopcornOpen : MonoBehaviour
{
    public UILabel m_Label;

	private void OnEnable ()
    {
        if(m_Label != null)
        {
            m_Label.text = "免费充值";
        }
	}
}
