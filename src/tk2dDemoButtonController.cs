/*
 * Spins the object about the up axis every frame; the three spin methods only set the rate, which
 * Update scales by frame time.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour 
{
	float spinSpeed = 0.0f;
	
	void Update() 
	{
		transform.RotateAround(Vector3.up, spinSpeed * Time.deltaTime);
	}
	
	void SpinLeft() 
	{
		spinSpeed = 4.0f;
	}
	
	void SpinRight() 
	{
		spinSpeed = -4.0f;
	}
	
	void StopSpinning() 
	{
		spinSpeed = 0.0f;
	}
}
