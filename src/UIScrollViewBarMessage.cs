using UnityEngine;

/// <summary>
/// instanceID is matched against each bar's GameObject instance ID.
/// </summary>
public struct UIScrollBarInfo
{
	public int parentID;
	public int ID;
	public int instanceID;
}

/// <summary>
/// Data carrier on each bar. The manager overwrites ParentID, ID and strID whenever the bar is
/// reused.
/// </summary>
public class UIScrollViewBarMessage : MonoBehaviour
{
//---------------------------------------------
	[SerializeField] UIScrollViewBarManager uiScrollViewBarManager;	
	[SerializeField] string functionName;
	string m_strID;
	int parentID = -1;
	int id = -1;
	
	public int ParentID
	{
		set {parentID = value;}
		get {return parentID;}
	}
	
	public int ID
	{
		set {id = value;}
		get {return id;}
	}
	
	public string strID
	{
		set { m_strID = value;}
		get { return m_strID;}
	}
	
	void Start()
	{
		// Replaces any serialized reference with the nearest manager in the parents. If none is
		// found, OnClick does nothing.
		uiScrollViewBarManager = NGUITools.FindInParents<UIScrollViewBarManager>(gameObject);
	}

	void OnClick()
	{
		if(uiScrollViewBarManager == null)
		{
			return;
		}
		
		if(string.IsNullOrEmpty(functionName))
		{
			return;
		}
		
		if(uiScrollViewBarManager.IsUIScrollItemMoving())
		{
			// 누른 다음에 목록을 scroll widget으로 스크롤 해서 아이템 List를 이동하는 경우 음수방향으로 스크롤 하는 경우 이상해짐. 이동중일 때 클릭하지 못하게 함
			return;
		}
	}
//---------------------------------------------
}
