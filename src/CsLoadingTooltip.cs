/*
 * Shows one tooltip, picked at random when the object starts, on the UILabel of the same object.
 */
using UnityEngine;

public class CsLoadingTooltip : MonoBehaviour
{
    UILabel tooltip;
	
	int rand;
	// Use this for initialization
	void Start () 
	{
		tooltip = gameObject.GetComponent<UILabel>();
		
		rand = 0;
		
		Init();
	}
	
	void Init()
	{
		// Random.Range with int arguments excludes the maximum, so the index runs from 0 to size
		// minus 1.
		rand = Random.Range(0, DefineString.GetTootipSize());

        tooltip.text = DefineString.FindTootip(rand);
	}
}
