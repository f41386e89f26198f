/*
 * Each frame, waits until the five table loaders, the resource download and the logo all report
 * loaded, then loads the Intro scene. oneTimeCheck is cleared first, so the scene load runs only
 * once.
 */
using UnityEngine;

public class PrologueManager : MonoBehaviour 
{
    ResourcesDownLoad resourcesDownLoad;

    CsBlocknText csBlocknText;

    GameObject Table;

    bool oneTimeCheck;

    // Use this for initialization
    void Start() 
    {
        resourcesDownLoad = gameObject.GetComponent<ResourcesDownLoad>();
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        // The table loaders are looked up on this object on every check.
        Table = GameObject.Find("TableData");
        oneTimeCheck = true;
    }

    void Update()
    {
        CheckDownLoad();                                                                //모든 리소스가 다운로드 되는지 체크하기   
    }

    void CheckDownLoad()
    {
        if (Table.GetComponent<CsLoadingTableStage>().GetIsLoad() &&
            Table.GetComponent<CsLoadingTableSection>().GetIsLoad() &&
            Table.GetComponent<CsLoadingTableMobPos>().GetIsLoad() &&
            Table.GetComponent<CsLoadingTableMob>().GetIsLoad() &&
            Table.GetComponent<CsLoadingTableItem>().GetIsLoad() &&
            resourcesDownLoad.GetIsLoad() &&
            gameObject.GetComponent<CsLogo>().GetIsLoad() &&
            oneTimeCheck)
        {
            oneTimeCheck = false;
            Application.LoadLevel("Intro");
        }
    }
}
