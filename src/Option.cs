/*
 * Keeps one Option object across scene loads. The first instance registers itself and persists;
 * any later instance destroys itself and its object in Awake.
 */
using UnityEngine;

public class Option : MonoBehaviour {

	public static Option optionSelf = null;
	
	void Awake()
	{
		if(optionSelf)
		{
			Destroy(this);
			Destroy(gameObject);
			
			return ;
		}
		
		optionSelf = this;
		DontDestroyOnLoad(gameObject);
	}
}
