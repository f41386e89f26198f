/*
 * Writes a fixed lobby caption into the assigned label at Start, and does nothing when no label is
 * assigned.
 */
using UnityEngine;

public class CsReturnLobbyButtonName : MonoBehaviour 
{
	public UILabel m_labelButtonName;
	
	// Use this for initialization
	void Start () 
	{
		if ( m_labelButtonName != null )
		{
			m_labelButtonName.text = "大厅";
		}
	}
}
