/*
 * Clears per-run state once, on the first frame after Start. It resets mode, boss and fever flags,
 * combo, distance and gold on the shared classPlayer, the matching DOG values and each listed
 * ClassMissionContents counter. Stage and score are kept or reset depending on the player's items.
 * The load flag is raised at the very end, so later Update calls skip the work, and GetIsLoad lets
 * other components wait until the reset is complete.
 */
using UnityEngine;

public class CsDataReset : MonoBehaviour
{
	CsInGamePlayerData csInGamePlayerData;

    bool load;

    void Start()
    {
		csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        load = false;
    }

    void Update()
    {
        Reset();
    }

    public bool GetIsLoad()
    {
        return load;
    }

    private void Reset()
    {
        // The reset runs only while load is false. load is set last, so every field below is
        // written before GetIsLoad can return true.
        if (!load)
        {
            ////start reset data
            //mode reset
            csInGamePlayerData.classPlayer.currentscenenum = 100;
            csInGamePlayerData.classPlayer.mode = 0;
            csInGamePlayerData.classPlayer.bossclear = false;

            csInGamePlayerData.classPlayer.fiverscore = 0;

            //score          
            csInGamePlayerData.classPlayer.enableCombo = true;
            csInGamePlayerData.classPlayer.combo = 0;
            csInGamePlayerData.classPlayer.maxcombo = 0;
            csInGamePlayerData.classPlayer.runmeter = 0;
            csInGamePlayerData.classPlayer.getgold = 0;

            DOG.combo.Value = 0;
            DOG.maxcombo.Value = 0;
            DOG.getcoin.Value = 0;
            DOG.rundistance.Value = 0;

            csInGamePlayerData.classPlayer.mode = 0;
            csInGamePlayerData.classPlayer.bossdead = false;
            csInGamePlayerData.classPlayer.bossclear = false;
            csInGamePlayerData.classPlayer.fiverclear = false;
                        
            // Each holds the index of the last matching item in the list, or -1 when nothing
            // matches.
            int df000 = -1;
            int gd000 = -1;

            // With no items at all, the run starts over from stage 1 with zero score.
            if (csInGamePlayerData.classPlayerItem.Count <= 0)
            {
                csInGamePlayerData.classPlayer.currentstage = 1;
                DOG.score.Value = 0;
            }
            else
            {
                // Any item whose code is not "DF000" counts as the other kind, so a non-empty list
                // without DF000 always sets gd000.
                for (int i = 0; i < csInGamePlayerData.classPlayerItem.Count; i++)
                {
                    if (csInGamePlayerData.classPlayerItem[i].itemcode == "DF000")
                    {
                        df000 = i;
                    }
                    else
                    {
                        gd000 = i;
                    }
                }

                // Stage and score are kept only when a DF000 item exists with a positive count.
                // For example, DF000 with itemcount 2 keeps them, while itemcount 0 resets to
                // stage 1 and score 0.
                if (df000 != -1)
                {
                    if (csInGamePlayerData.classPlayerItem[df000].itemcount <= 0)
                    {
                        csInGamePlayerData.classPlayer.currentstage = 1;
                        DOG.score.Value = 0;
                    }
                } 
                else if (df000 == -1 && gd000 != -1)
                {
                    // Items exist but none is DF000, so stage and score reset as in the empty
                    // case.
                    csInGamePlayerData.classPlayer.currentstage = 1;
                    DOG.score.Value = 0;
                }                
            }          
            
            ClassMissionContents.missionnormalmob.Value = 0;
            ClassMissionContents.missionflyinglmob.Value = 0;
            ClassMissionContents.missionitembox.Value = 0;
            ClassMissionContents.missionbossmob.Value = 0;

            ClassMissionContents.missionjump.Value = 0;
            ClassMissionContents.missiontwojump.Value = 0;
            ClassMissionContents.missionjumpattack.Value = 0;

            ClassMissionContents.missionmaxcombo.Value = 0;
            ClassMissionContents.missioncritical.Value = 0;

            ClassMissionContents.missionitemmagnet.Value = 0;
            ClassMissionContents.missionitemspeed.Value = 0;
            ClassMissionContents.missionitempower.Value = 0;
            ClassMissionContents.missionitemhpup.Value = 0;

            load = true;
        }
    }
    
}
