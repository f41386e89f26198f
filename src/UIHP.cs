/*
 * Draws the player's first hp value as a bar of up to ten dashes in the top-centre label, and
 * rebuilds it every frame.
 */
using UnityEngine;

/// <summary>
/// UI Hp정보
/// </summary>
public class UIHP : MonoBehaviour {
  CsInGamePlayerData csInGamePlayerData;
  GameObject currentHP;
  UILabel currentHPLabel;
  float hp;
  float view;

  void Start () 
  {
    csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
    currentHP = GameObject.Find("/UI Root (2D)/Camera/Anchor_TopCenter/HPBarLabel");
    currentHPLabel = currentHP.GetComponent<UILabel>();
    
    hp = csInGamePlayerData.classPlayer.hp[0];
    // view is a tenth of hp at Start, so hp / view counts tenths of that starting value. Later
    // changes to the maximum do not rescale the bar.
    view = csInGamePlayerData.classPlayer.hp[0] * 0.1f;
  }
  
  void Update () 
  {
	  UIHPView();
  }

  void UIHPView()
  {						
    hp = csInGamePlayerData.classPlayer.hp[0];
    
    // For example, a starting hp of 200 gives a view of 20. An hp of 130 then gives 6.5 and shows
    // seven dashes, and anything from 90 percent up shows all ten.
    if(hp / view >= 9)
    {
      currentHPLabel.text = "----------";		
    }
    else if(hp / view < 9 && hp / view >= 8)
    {
      currentHPLabel.text = "---------";
    }
    else if(hp / view < 8 && hp / view >= 7)
    {
      currentHPLabel.text = "--------";
    }
    else if(hp / view < 7 && hp / view >= 6)
    {
      currentHPLabel.text = "-------";
    }
    else if(hp / view < 6 && hp / view >= 5)
    {
      currentHPLabel.text = "------";
    }
    else if(hp / view < 5 && hp / view >= 4)
    {
      currentHPLabel.text = "-----";
    }
    else if(hp / view < 4 && hp / view >= 3)
    {
      currentHPLabel.text = "----";
    }
    else if(hp / view < 3 && hp / view >= 2)
    {
      currentHPLabel.text = "---";
    }
    else if(hp / view < 2 && hp / view >= 1)
    {
      currentHPLabel.text = "--";			
    }
    else if(hp / view < 1 && hp / view > 0)
    {
      currentHPLabel.text = "-";	
    }
    else if(hp / view <= 0)
    {
			currentHPLabel.text = string.Empty;
    }
  }
}
