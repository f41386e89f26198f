/*
 * Writes a fixed retry caption into the assigned label at Start, and does nothing when no label is
 * assigned.
 */
using UnityEngine;

public class CsRetryButtonName : MonoBehaviour 
{
	public UILabel m_labelButtonName;

	// Use this for initialization
	void Start () 
	{
		if ( m_labelButtonName != null )
		{
			m_labelButtonName.text = "重新挑战";
		}
	}
}
