using UnityEngine;

public class CsSceneManager : MonoBehaviour {

	CsInGamePlayerData csInGamePlayerData;
	Transform tableData;
	Transform auth;
	/// <summary>
	/// Makes sure SceneMove runs only once, even though the conditions stay true every frame.
	/// </summary>
	bool oneTimeCheck;

	// Use this for initialization
	void Start () {
		csInGamePlayerData = GameObject.Find ("GlobalData").GetComponent<CsInGamePlayerData>();
		
		tableData = GameObject.Find ("TableData").transform;
		auth = GameObject.Find ("Auth").transform;
		
		oneTimeCheck = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(csInGamePlayerData.GetIsLoad() && auth.GetComponent<Auth>().GetIsLoad() 
		   && auth.GetComponent<CharacterList>().GetIsLoad()
		   && GetComponent<UserRecord>().isCheck && oneTimeCheck)
		{
			oneTimeCheck = false;
			
			SceneMove();
		}
	}
	
	/// <summary>
	/// Mission loading starts only if every table has already loaded by then. If a table
	/// is late, oneTimeCheck is set again so the check is retried on a later frame.
	/// </summary>
	void SceneMove()
	{
		if(tableData.GetComponent<CsLoadingTableStage>().GetIsLoad() && tableData.GetComponent<CsLoadingTableSection>().GetIsLoad()
		   && tableData.GetComponent<CsLoadingTableMobPos>().GetIsLoad() && tableData.GetComponent<CsLoadingTableMob>().GetIsLoad()
		   && tableData.GetComponent<CsLoadingTableItem>().GetIsLoad() && tableData.GetComponent<CsLoadingTablePart>().isLoad
		   && tableData.GetComponent<CsLoadingTablePartLevel>().isLoad && tableData.GetComponent<CsLoadingTableCharacterInfo>().isLoad
		   && tableData.GetComponent<CsLoadingTableCharacterLevel>().isLoad && tableData.GetComponent<CsLoadingTableMission>().isLoad
		   && tableData.GetComponent<CsLoadingTableNpcInfo>().isLoad && tableData.GetComponent<CsLoadingTableNpcParts>().isLoad
		   && csInGamePlayerData.GetIsLoad())
		{
			gameObject.GetComponent<MissionList>().StartCoroutine("Work", false);
		}
		else
		{
			oneTimeCheck = true;
		}
	}
}
