/*
 * Reloads the scene that is currently loaded, using its build index, when Reload is called.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour 
{
	void Reload() 
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
