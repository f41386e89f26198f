/*
 * Keeps the first Crayg alive across scene loads; in Awake a later copy destroys its component and
 * its GameObject.
 */
using UnityEngine;

public class Crayg : MonoBehaviour {
	public static Crayg craygSelf = null;
	
	void Awake()
	{
		if(craygSelf)
		{
			Destroy(this);
			Destroy(this.gameObject);
		}
		
		else
		{
			craygSelf = this;
			DontDestroyOnLoad(this.gameObject);
		}		
        
    }
}
