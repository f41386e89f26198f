/*
 * Keeps the first CCS alive across scene loads and destroys any later copy along with its
 * GameObject.
 */
using UnityEngine;

public class CCS : MonoBehaviour {
	public static CCS ccsSelf = null;
	
	void Awake()
	{
		if(ccsSelf)
		{
			Destroy(this);
			Destroy(this.gameObject);
		}
		
		else
		{
			ccsSelf = this;
			DontDestroyOnLoad(this.gameObject);
		}		
        
    }
}
