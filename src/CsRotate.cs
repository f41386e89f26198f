/*
 * Spins the displayed character while this button is held down: pressing hides the part-selection
 * UI and starts the Turn coroutine, and releasing stops it. Each step also copies the character's
 * rotation onto the pet, if one is shown.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 캐릭터 돌림
/// </summary>
public class CsRotate : MonoBehaviour
{	public float speed = 1f;


	private Transform m_Trans;
	private Transform m_TransPet;
	
	private PartSettingManager partSettingManager  = null;											
	
	private void Start()
	{
		partSettingManager  = GameObject.Find( "PartSettingManager" ).GetComponent< PartSettingManager >();
	}


	void OnPress (bool isPressed)
	{
		if (isPressed)
		{
			partSettingManager.partseletui.SetActive( false );

			StartCoroutine( "Turn" );
		}
		else
		{
			StopCoroutine( "Turn" );
		}
	}

	IEnumerator Turn () 
	{
		bool Loop = true;
		
		yield return null;
		
		m_Trans = partSettingManager.PlayerTransform;
		m_TransPet = partSettingManager.PetTransform;
		
		while ( Loop ) 
		{
			if ( gameObject.name.Equals( "ButtonRotateL" ) )
			{
				// Which way it turns depends on this object's name. Each step turns it by
				// Time.deltaTime * speed degrees, so speed 60 with a 0.02 s frame gives 1.2
				// degrees per step.
				m_Trans.localRotation = Quaternion.Euler(0f, -1f * Time.deltaTime * speed, 0f ) * m_Trans.localRotation;
			}
			else if ( gameObject.name.Equals( "ButtonRotateR" ) )				
			{
				m_Trans.localRotation = Quaternion.Euler(0f, 1f * Time.deltaTime * speed, 0f ) * m_Trans.localRotation;
			}
			if ( m_TransPet != null )
			{
				m_TransPet.localRotation = m_Trans.localRotation;					
			}
			yield return new WaitForSeconds( 0.01f);
		}
		yield return null;
	}
}
