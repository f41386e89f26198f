/*
 * Loads the scene named in m_strLoadScencName when the object receives OnClick. Start only logs an
 * error when that name is blank.
 */
using UnityEngine;

public class CsReturnMenu : MonoBehaviour 
{
	public string m_strLoadScencName;

	// Use this for initialization
	void Start () 
	{
		if ( string.IsNullOrEmpty(m_strLoadScencName) )
		{
			Debug.LogError("m_strLoadScencName is null");
		}
	}
	
	void OnClick () 
	{
		Application.LoadLevel(m_strLoadScencName);
        System.GC.Collect();
	}
}
