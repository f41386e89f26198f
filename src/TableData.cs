/*
 * Keeps one TableData object across scene loads. The first instance registers itself and persists;
 * any later instance destroys itself and its object in Awake.
 */
using UnityEngine;

public class TableData : MonoBehaviour {

	public static TableData tableDataSelf = null;
	
	void Awake()
	{
		if(tableDataSelf)
		{
			Destroy(this);
			Destroy(gameObject);
			
			return ;
		}
		
		tableDataSelf = this;
		DontDestroyOnLoad(gameObject);
	}
}
