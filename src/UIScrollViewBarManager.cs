using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows a list of any length with at most MaxStageBarCount bar objects. As the panel scrolls, bars
/// that leave one end are moved to the other end and given new item data.
/// </summary>
public class UIScrollViewBarManager : MonoBehaviour
{
//---------------------------------------------
	private class UIScrollBar {
		/// <summary>
		/// Index into scrollItemList of the item this bar shows. SetUpScroll clamps it to
		/// 0..Count-1.
		/// </summary>
		public int scrollItemIndex;
		public GameObject go;
	}
	
	/// <summary>
	/// Cap on bar instances. With 25 items, 10 bars are built and the bars can be shifted by 15
	/// items (maxUpDownScrollItemMoveCount).
	/// </summary>
	private const int MaxStageBarCount = 10 ;
	
	[SerializeField] string scrollBarPrefabName;
	
	public delegate bool OnLoad(List<ScrollItem> _scrollList);	
	public delegate void OnSetUpScrollViewBar(GameObject _go);
	public delegate void OnInitComplete(int _iItemCount);
	
	public delegate bool OnClick_CheckCondition(int _parentScrollID, int _scrollID, GameObject _scrollBar);
	
	public delegate void OnClick(int _parentID, int _scrollID);
	
	public OnLoad onLoad;
	public OnSetUpScrollViewBar onSetUpScrollViewBar;
	public OnInitComplete onInitComplete;
	
	public OnClick_CheckCondition onClick_CheckCondition;
	public OnClick onClick;
	
	
	private List<ScrollItem> scrollItemList = new List<ScrollItem>();
	
	private UIPanel m_uiPanel;
	private UIDraggablePanel m_uiDraggablePanel;	
	
	/// <summary>
	/// Ordered top to bottom on screen; the Move helpers rotate entries so index 0 is always the
	/// topmost bar.
	/// </summary>
	private List<UIScrollBar> uiScrollBarList = new List<UIScrollBar>();						// 실제 목록에 출력되는 UI 바 ( 최대 10개 유지
	
	private float tweenPosDuration = 0.2f;
	
	public UIGrid mUIGrid;
	private float startPanelTop;
	private float clippingCenterY;										// m_uiPanel.clipRange.y
	
	private int visibleScorllItemCount;
	
	private int topItemIndex;														// topItem의 아이템 인덱스($scrollItemList $uiScrollBarList)
	private int oldTopItemIndex;													// old topItem의 아이템 인덱스($scrollItemList $uiScrollBarList)
	private int bottomItemIndex;

	private float scrollItemSizeY;												// 아이템 Size
	
	/// <summary>
	/// Count of bars moved from the top to the bottom. MoveTop stops at
	/// maxUpDownScrollItemMoveCount and MoveBottom stops at 0, so it stays within that range.
	/// </summary>
	private int scrollItemMoveCount;												// 지나간 Scroll Item의 수
	private int scrollBarClickCount = 0;
	private int mScrollIndex = -1;													// Select된 Bar의 Scroll Index. Panel 이동후 Bar Instance가 변경되므로 Scroll Index 저장해야함
	private int mTargetUIInstanceID = -1;											// 가장 이벤트 대상이 되는 Bar
	
	private float mParentDepth;
	private float mChildDepth;

	private int maxUpDownScrollItemMoveCount;				// 리스트를 위아래로 움직일수 있는 최대 아이템 갯수
	
	private int mInvisibleParentChildScrollIndex = -1;
	
	private bool mWholeScrollMoved = false;
	
	private bool mIsInitialized = false;
	
	private int mPreScrollDiff;
	
	private int mLastSelectUIInstanceID = -1;
	
	private int mLastSelectScrollID = -1;
	
	public int ItemCount
	{
		get { return scrollItemList.Count; }
	}
	
	public int LastSelectScrollID
	{
		get { return mLastSelectScrollID; }
	}
///---------------------------------------------------------------------------------------------
	void Start()
	{
		StartCoroutine( InitOnlyOnce() );
	}
	
	/// <summary>
	/// onLoad must be assigned before the delay ends. If it is null nothing is built and
	/// mIsInitialized stays false, but onInitComplete still fires.
	/// </summary>
	public IEnumerator InitOnlyOnce()
	{
		yield return new WaitForSeconds(0.2f);				// 0.2초 기다린후 초기화 함
		
		// UIDraggablePanel , UIPanel 찾기
		m_uiPanel = NGUITools.FindInParents<UIPanel>(mUIGrid.gameObject);
		m_uiDraggablePanel = NGUITools.FindInParents<UIDraggablePanel>(mUIGrid.gameObject);
		
		if(onLoad != null)
		{
			if(onLoad(scrollItemList) == true)
			{					
				// 이동할 UIScrollViewBar 갯수
				maxUpDownScrollItemMoveCount = (scrollItemList.Count > MaxStageBarCount)? scrollItemList.Count - MaxStageBarCount : 0;
				
				// 리스트에 아이템이 0개이면 출력안함
				GameObject prefabBar = null;
				if(scrollItemList.Count > 0)
				{
					// This first instance becomes bar 0 below, so only iItemCount - 1 further
					// copies are made.
					prefabBar = Instantiate(Resources.Load(scrollBarPrefabName), Vector3.zero, Quaternion.identity) as GameObject;
				}
				
				if(prefabBar == null)
				{
					Debug.LogWarning("No bar prefab");
				}
				else
				{
					// Depth prefab의 BoxCollider가 구동하기전에 Depth 저장
					mParentDepth = prefabBar.transform.localPosition.z;
					mChildDepth = mParentDepth + 5f;
					
					// BoxCollider에서 Size 가져오기(초기 ScrollBar들 높이 계산용)
					Bounds scrollItemBounds = NGUIMath.CalculateRelativeWidgetBounds(prefabBar.transform);
					// Every row calculation (top index, bound growth, bar offsets) assumes all
					// bars share this height.
					scrollItemSizeY = scrollItemBounds.size.y;			
					
					// Bars built = min(item count, MaxStageBarCount).
					int iItemCount = MaxStageBarCount;
					if(scrollItemList.Count < MaxStageBarCount)
					{
						iItemCount =  scrollItemList.Count;									// 목록에 나타나는 컨트롤 조정
					}
					
					// 첫번째 아이템의 프리팹 인스턴스화는 위에서 했으므로 두번째 부터 인스턴스화
					for(int i = 0 ; i < iItemCount ; ++i )
					{
						UIScrollBar uiScrollBar = new UIScrollBar();
						
						// prefabBar 이미 인스턴스화 했으므로 새로 인스턴스화 하지 말고 이걸 사용
						if(i==0)
						{
							uiScrollBar.go = prefabBar;
							
							// UIList에 저장
							uiScrollBarList.Add(uiScrollBar);
						}
						else
						{
							uiScrollBar.go = Instantiate(prefabBar) as GameObject;
							
							// UIList에 저장
							uiScrollBarList.Add(uiScrollBar);
						}
						uiScrollBarList[i].go.name = prefabBar.name + i;
						uiScrollBarList[i].go.transform.parent = mUIGrid.gameObject.transform;
						uiScrollBarList[i].go.transform.localPosition = Vector3.one * -1;				// Grid로 부터 연동한후 위치 변경됨
						uiScrollBarList[i].go.transform.localScale = Vector3.one;			
						
						// 각 UIScrollViewBar Setting
						SetUpScrollViewBar(i, i);
					}
				}
			}
			else
			{
				Debug.LogError("Awake - load failed");
			}
			
			// 그리드 포지션 변경
			if(mUIGrid != null)
			{
				mUIGrid.Reposition();
			}
			
			// UIDraggablePanel Boundary를 전체 제어 할 수 있는 범위로 조정
			if(m_uiDraggablePanel != null)
			{
				Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(m_uiDraggablePanel.transform, m_uiDraggablePanel.transform);
				// Stretches the drag bounds down by the items that have no bar of their own. With
				// 25 items, 10 bars and height 100, min.y drops by 1500.
				bound.min = new Vector3(bound.min.x, bound.min.y - (maxUpDownScrollItemMoveCount * scrollItemSizeY), bound.min.z);
				m_uiDraggablePanel.bounds = bound;
				m_uiDraggablePanel.ResetPosition();
			}
			
			// UIPanel 초기값 설정
			if(m_uiPanel != null)
			{
				// Top edge of the clip area at rest. Example: panel y 0, clip center -200, clip
				// height 600 gives 100. Update measures scrolling against this.
				startPanelTop = m_uiPanel.transform.localPosition.y + m_uiPanel.clipRange.y + (m_uiPanel.clipRange.w * 0.5f);
				clippingCenterY = m_uiPanel.clipRange.y;
				// Whole rows that fit, truncated: a clip height of 650 with bars 100 high gives 6.
				visibleScorllItemCount = (int)(m_uiPanel.clipRange.w / scrollItemSizeY);
			}
			
			mIsInitialized = true;
		}
		
		if(onInitComplete != null)
		{
			onInitComplete(scrollItemList.Count);
		}
	}
	
	/// <summary>
	/// Reloads items through onLoad into the existing bars. The number of bars is not changed here.
	/// </summary>
	void Initialize()
	{
		if(onLoad != null)
		{
			int iPreCount = scrollItemList.Count;
			scrollItemList.Clear();
			
			if(onLoad(scrollItemList) == true)
			{
				maxUpDownScrollItemMoveCount = (scrollItemList.Count > MaxStageBarCount)? scrollItemList.Count - MaxStageBarCount : 0;
				
				// 제거되는 항목만큼 패널의 min y(bottom) 제한이 늘어나야 한다
				int iDiffCount = iPreCount - scrollItemList.Count;
				// Removing 3 items of height 100 raises min.y by 300. Added items give a negative
				// diff and lower it.
				ResizePanelMinYBound(scrollItemSizeY * iDiffCount);
				
				// 항목 정보가 변경되었는 위치 재설정
				if(m_uiDraggablePanel != null)
				{
					m_uiDraggablePanel.ResetPosition();
				}
				
				// 보이지 않은 리스트는 보이는 리스트 위로 올림
				MoveBottomScrollItemOnTop(scrollItemMoveCount);
				
				// 각 UIScrollViewBar Setting				
				int maxCount = (MaxStageBarCount > scrollItemList.Count)? scrollItemList.Count : MaxStageBarCount;
				for(int i = 0 ; i < maxCount ; ++i )
				{
					SetUpScrollViewBar(i, i);
				}		
			}
		}
		
		topItemIndex = -1;
		oldTopItemIndex = -1;
		bottomItemIndex = -1;
		
		scrollItemMoveCount = 0;
			
		scrollBarClickCount = 0;
	
		mScrollIndex = -1;
		mTargetUIInstanceID = -1;		
	}
	
	void MovePanel( int _scrollIndex, bool _instant)
	{
		// 선택한 Bar가 Panel의 중앙 쪽으로 이동 후 위치 설정
		// Panel이 Bar를 이동할 수 있는 최소/최대 값 생각해줌
		// 맨밑 바가 중앙 이하로 있는 경우는 이동하지 않음
		float panelMoveWidgetY = 0f;
		int scrollItemCenter = visibleScorllItemCount / 2;
		
		// 이동할 Y값 계산
		if(uiScrollBarList.Count - scrollItemCenter <= _scrollIndex)
		{
			// With 10 bars and center 3, any index from 7 up gives diffCount = 6 - index, so the
			// move is always 3 rows.
			int diffCount = (uiScrollBarList.Count - scrollItemCenter - 1) - _scrollIndex;
			panelMoveWidgetY = scrollItemSizeY * ( _scrollIndex - scrollItemCenter + diffCount );
		}
		else if( topItemIndex <= _scrollIndex && _scrollIndex <= topItemIndex + scrollItemCenter )
		{
			// No move when the bar is already within the top half of the view.
			panelMoveWidgetY = 0f;
		}
		else
		{
			// Brings the bar to center rows below the top. The result is negative, moving up, when
			// the item is above the top row.
			panelMoveWidgetY = scrollItemSizeY * ( _scrollIndex - topItemIndex - scrollItemCenter );
		}
		
		// UIPanel 이동
		if(_instant)
		{
			SpringPanel runningSpring = m_uiPanel.GetComponent<SpringPanel>();
			if(runningSpring != null)
			{
				runningSpring.enabled = false;
			}
			m_uiDraggablePanel.MoveRelative(new Vector3(0f, panelMoveWidgetY, 0f));
			mIsPanelMoving = false;
			return;
		}
		SpringPanel springPanel = SpringPanel.Begin(m_uiPanel.gameObject, 
				new Vector3(
				m_uiPanel.cachedTransform.localPosition.x, 
				m_uiPanel.cachedTransform.localPosition.y + panelMoveWidgetY, 
				m_uiPanel.cachedTransform.localPosition.z),
				10);
		
		// Cleared in OnPanelMoveFinished when the spring stops.
		springPanel.onFinished = OnPanelMoveFinished;
		mIsPanelMoving = true;
	}
	
	void OnPanelMoveFinished()
	{
		mIsPanelMoving = false;
	}
	
	/// <summary>
	/// Rewrites bars from the one showing topItemIndex onward with consecutive items. If no bar
	/// holds topItemIndex, j starts at -1, and SetUpScroll ignores out-of-range bar indices.
	/// </summary>
	void UpdateData()
	{
		int i = 0;
		// UIScrollBarList의 TopItem이 있는 곳으로 이동
		for(int j = FindUIScrollBarIndexByScrollIndex(topItemIndex) ; j < MaxStageBarCount ; j++)
		{	
			SetUpScrollViewBar(topItemIndex + i, j);
			
			i++;
		}		
	}
	
	void SetUpScrollViewBar(int _scrollIndex, int _uiScrollIndex, float _waitTime)
	{
		SetUpScroll(_scrollIndex, _uiScrollIndex);	
		
		// UIScrollViewBar 설정, 각 컨트롤의 처리가 끝난 후에 각 UI 스타일의 데이타 입력
		if(onSetUpScrollViewBar != null)
		{		
			onSetUpScrollViewBar(uiScrollBarList[_uiScrollIndex].go);		
		}
	}
	
	void SetUpScrollViewBar(int _scrollIndex, int _uiScrollIndex)
	{
		SetUpScroll(_scrollIndex, _uiScrollIndex);
		
		// UIScrollViewBar 설정, 각 컨트롤의 처리가 끝난 후에 각 UI 스타일의 데이타 입력
		if(onSetUpScrollViewBar != null && uiScrollBarList.Count > _uiScrollIndex)
		{		
			onSetUpScrollViewBar(uiScrollBarList[_uiScrollIndex].go);		
		}
	}

	/// <summary>
	/// Searches only the pooled bars, so an item without a bar logs the failure. It also stops at
	/// the first bar lacking the message component.
	/// </summary>
	public void RefreshItemByStringID(string _strID)
	{
		foreach (UIScrollBar item in uiScrollBarList)
		{
			UIScrollViewBarMessage info = item.go.GetComponent<UIScrollViewBarMessage>();
			
			if (info == null)
			{
				Debug.LogError("info is null");
				return;
			}
			
			if (info.strID.Equals(_strID))
			{
				onSetUpScrollViewBar (item.go);
				return;
			}
		}
		
		Debug.LogError("RefreshItemByStringID fail");
	}
	
	/// <summary>
	/// Bar indices out of range are ignored. Item indices are clamped, so with 12 items a request
	/// for 12 shows item 11.
	/// </summary>
	void SetUpScroll(int _scrollIndex, int _uiScrollIndex)
	{
		if(_uiScrollIndex < 0 || uiScrollBarList.Count <= _uiScrollIndex)
			return;
		
		if(_scrollIndex < 0)
			_scrollIndex = 0;
		
		if(scrollItemList.Count <= _scrollIndex)
			_scrollIndex = scrollItemList.Count - 1;
		
		uiScrollBarList[_uiScrollIndex].scrollItemIndex = _scrollIndex;
		
		//컴포넌트에 값 세팅
		GameObject go = uiScrollBarList[_uiScrollIndex].go;
		UIScrollViewBarMessage info = go.GetComponent<UIScrollViewBarMessage>();
		
		if (info != null)
		{
			ScrollItem scrollItem = scrollItemList[_scrollIndex];
			info.ParentID = scrollItemList[_scrollIndex].parentID;
			info.ID = scrollItem.ID;
			info.strID = scrollItem.strID;
		}
		
		// Reused bars are put back at the parent depth.
		UpdateUIScrollDepth(_uiScrollIndex);
	}
	
	/// <summary>
	/// True while any PauseScrollDrag has no matching ResumeScrollDrag.
	/// </summary>
	public bool IsUIScrollItemMoving()
	{
		if(0 < scrollBarClickCount)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Derives the top visible item from the panel offset each frame, then rotates one bar per row
	/// crossed.
	/// </summary>
	void Update()
	{
		if(IsUIScrollItemMoving())
		{
			return;
		}		
		
		if(m_uiPanel != null)
		{
			oldTopItemIndex = topItemIndex;
			
			// Panel을 이동했어도 clipRange는 움직이지 않았다.
			float clippingTop = m_uiPanel.transform.localPosition.y + clippingCenterY + (m_uiPanel.clipRange.w * 0.5f);
			
			// Widget Size로 나눴으므로 % 아이템1개가 넘어가야지 다음 인덱스를 받는다.
			topItemIndex = (int)((clippingTop - startPanelTop) / scrollItemSizeY);
			
			// At or above the start of the list, every moved bar is returned to the top and
			// nothing else runs this frame.
			if(topItemIndex <= 0)
			{
				topItemIndex = 0;
				
				// 보이는 리스트 위쪽으로 이동한 리스트 복구
				MoveBottomScrollItemOnTop(scrollItemMoveCount);
				return;
			}
			
			// The item the last bar would show if the bars started at topItemIndex.
			bottomItemIndex = topItemIndex + uiScrollBarList.Count - 1;
			
			
			// 보이는 bottom리스트의 Index가 전체 리스트 count-1 보다 크면 이상하므로 그럼 맨 윗줄보다 위로 올려 준다. 
			// 아이템 숫자가 지속적으로 줄어 들 수 있음으로 최고 위 Scroll Item인 수 로 이동해준다.(이동시 맨 아래로 이미 옴)
			if(scrollItemList.Count <= bottomItemIndex)
			{
				// 보이는 만큼 빼준다. 17개 뷰라면 17개 빼도 최대값이 됨.
				int topMoveCount = scrollItemList.Count - MaxStageBarCount - scrollItemMoveCount;
				// Example: 25 items, 10 bars, 12 already moved gives 3 more.
				// MoveTopScrollItemOnBottom also caps at the maximum.
				MoveTopScrollItemOnBottom(topMoveCount);				
				return;
			}			
			
			int abstopIndex = Mathf.Abs(topItemIndex - oldTopItemIndex);
			
			// Top이 내려가면 위에 BottomItem 그룹을 밑에 TopItem그룹으로 AddScroll 해줌
			if(oldTopItemIndex < topItemIndex)
			{
				MoveTopScrollItemOnBottom(abstopIndex);		
			}
			// Top이 올라가면 밑에 TopItem 그룹을 위에 BottomItem그룹으로 AddScroll 해줌
			else if(topItemIndex < oldTopItemIndex)
			{	
				MoveBottomScrollItemOnTop(abstopIndex);				
			}						
		}
	}
	
	/// <summary>
	/// Each step puts bar 0 one row below the last bar, gives it the next item and rotates it to
	/// the end.
	/// </summary>
	void MoveTopScrollItemOnBottom(int _count)
	{
		for(int i = 0 ; i < _count ; ++i)
		{
			if(scrollItemMoveCount == maxUpDownScrollItemMoveCount)
			{
				break;
			}
			// 제일 위 Bar를 제일 마지막 Bar위치로 옮김
			uiScrollBarList[0].go.transform.localPosition = new Vector3(uiScrollBarList[uiScrollBarList.Count-1].go.transform.localPosition.x,
				uiScrollBarList[uiScrollBarList.Count-1].go.transform.localPosition.y - scrollItemSizeY,
				uiScrollBarList[uiScrollBarList.Count-1].go.transform.localPosition.z);
			
			// Must run before the rotation, since it reads the last bar's item and writes into bar
			// 0.
			SetUpScrollViewBar( uiScrollBarList[uiScrollBarList.Count-1].scrollItemIndex + 1, 0 );
			
			MoveBackUIScrollInList( 0 );
			
			scrollItemMoveCount++;
		}
	}
	
	/// <summary>
	/// Each step puts the last bar one row above bar 0 and rotates it to the front. It then shows
	/// item scrollItemMoveCount, and the bars after it are renumbered.
	/// </summary>
	void MoveBottomScrollItemOnTop(int _count)
	{
		for(int i = 0 ; i < _count ; ++i)
		{
			if(scrollItemMoveCount == 0)
			{
				break;
			}
			
			// 제일 아래 Bar를 제일 앞 Bar위치로 옮김
			uiScrollBarList[uiScrollBarList.Count-1].go.transform.localPosition = new Vector3(uiScrollBarList[0].go.transform.localPosition.x,
				uiScrollBarList[0].go.transform.localPosition.y + scrollItemSizeY,
				uiScrollBarList[0].go.transform.localPosition.z);
			
			// Must happen before scrollItemMoveCount drops and bar 0 is set up, so that index 0 is
			// the moved bar.
			MoveFrontUIScrollInList( uiScrollBarList.Count-1 );
			
			scrollItemMoveCount--;
			
			SetUpScrollViewBar(scrollItemMoveCount, 0);
			
			UpdateUIScrollIndex(1, uiScrollBarList[0].scrollItemIndex);
		}
	}
	
	/// <summary>
	/// Callers pass the last index, so the duplicate left at the end is the one removed.
	/// </summary>
	void MoveFrontUIScrollInList(int _moveUIIndex)
	{
		uiScrollBarList.Insert(0, uiScrollBarList[_moveUIIndex]);
		uiScrollBarList.RemoveAt(uiScrollBarList.Count-1);
	}

	/// <summary>
	/// Appends, then removes the original; the order of the other bars is unchanged.
	/// </summary>
	void MoveBackUIScrollInList(int _moveUIIndex)
	{
		uiScrollBarList.Add(uiScrollBarList[_moveUIIndex]);
		uiScrollBarList.RemoveAt(_moveUIIndex);
	}
	
	bool mIsPanelMoving = false;
	/// <summary>
	/// Ignored while dragging is paused. onClick_CheckCondition can veto the click, and the ID is
	/// resolved among top-level items only.
	/// </summary>
	void OnClick_ScrollViewBar(UIScrollBarInfo _uiScrollBarInfo)
	{		
		if(this.IsUIScrollItemMoving())
		{
			return;
		}
				
		// 클릭하고 SetUpScrollViewBar 해야하므로 이전에 넣는다
		// UIScrollBar 인스턴스 찾기
		int uiScrollViewBarIndex = FindUIScrollBarIndexByInstanceID(_uiScrollBarInfo.instanceID);
		
		if(uiScrollViewBarIndex < 0)
		{
			Debug.LogError("No UI bar");
			return;
		}
		
		// UIScrollBar 인스턴스와 scrollItemIndex로 scrollItem를 찾기
		if(onClick_CheckCondition != null && 
			false == onClick_CheckCondition(_uiScrollBarInfo.parentID, 
				_uiScrollBarInfo.ID, 
				uiScrollBarList[uiScrollViewBarIndex].go))
		{
			return;
		}
		
		int scrollIndex = FindScorllItemIndexByScrollID( _uiScrollBarInfo.ID);
		if(scrollIndex < 0)
		{
			Debug.LogError("No UI bar");
			return;
		}

		// 패널에 보여지지 않는 부모 이고, 자식이 있으면 부모가 패널에 나타나게 바꿈.
		if(uiScrollBarList[uiScrollViewBarIndex].scrollItemIndex != scrollIndex)
		{
			// Walks forward from the parent item to the first item that still has a bar. Once past
			// the parent and all its children, the panel is moved toward the parent.
			mInvisibleParentChildScrollIndex = scrollIndex;
	
			bool finish = false;
			int childCount = scrollItemList[scrollIndex].childCount;
			do
			{
				uiScrollViewBarIndex = FindUIScrollBarIndexByScrollIndex(mInvisibleParentChildScrollIndex);
				
				// InvisibleParentChildScrollIndex에 해당하는 자식이 없는 경우 (아이템 삭제된경우)
				if(uiScrollViewBarIndex == -1)
				{
					mInvisibleParentChildScrollIndex++;
				}
				
				if(scrollIndex + childCount < mInvisibleParentChildScrollIndex)
				{
					MovePanel( scrollIndex, true);
					
					// 이벤트로 작동하지 않기 때문에 강제로 호출(Panel 위치 강제 이동 2)
					this.Update();
					
					// 다시 uiScrollViewBarIndex 찾기. 인덱스 같이 갱신해줘서 다시 찾을필요 없을듯..
					uiScrollViewBarIndex = FindUIScrollBarIndexByScrollIndex(scrollIndex);
					finish = true;
					
					mInvisibleParentChildScrollIndex = -1;
					
					if(finish == false)
					{
						return;
					}
					break;
				}
			}while(uiScrollViewBarIndex == -1);
			
			// Records the bar that was found, which may differ from the clicked one.
			mLastSelectUIInstanceID = uiScrollBarList[uiScrollViewBarIndex].go.GetInstanceID();
		}
		else
		{
			mLastSelectUIInstanceID = _uiScrollBarInfo.instanceID;
		}
		
		mLastSelectScrollID = _uiScrollBarInfo.ID;
	}
	
	/// <summary>
	/// Calls nest; dragging stays off until each has a matching ResumeScrollDrag.
	/// </summary>
	void PauseScrollDrag()
	{
		scrollBarClickCount ++;	// 이벤트 처리를 끝낸 bar 수
		
		if(m_uiDraggablePanel != null)
		{
			m_uiDraggablePanel.enabled = false;
		}
	}
	
	void ResumeScrollDrag()
	{
		scrollBarClickCount --;
		
		if(scrollBarClickCount == 0 && m_uiDraggablePanel != null)
		{
			m_uiDraggablePanel.enabled = true;
		}
	}
	
	bool CanBottomScrollItemMove()
	{
		// 제일 하단까지 목록을 이동하지 못한 경우
		if(topItemIndex + visibleScorllItemCount < scrollItemList.Count -1)
		{
			return true;
		}
		
		if(topItemIndex <= uiScrollBarList[0].scrollItemIndex)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// A positive size raises the lower limit and leaves less room to drag.
	/// </summary>
	void ResizePanelMinYBound(float _size)
	{
		Bounds bounds = m_uiDraggablePanel.bounds;
		bounds.min = new Vector3(bounds.min.x, bounds.min.y + _size, bounds.min.z);

		m_uiDraggablePanel.bounds = bounds;
	}
	
	
	
	/// <summary>
	/// Only top-level items (parentID -1) are matched; child IDs are ignored.
	/// </summary>
	int FindScorllItemIndexByScrollID(int _scrollID)
	{
		for(int i = 0 ; i < scrollItemList.Count ; ++i)
		{
			if(scrollItemList[i].parentID == -1)
			{
				if(scrollItemList[i].ID == _scrollID)
				{
					return i;
				}
			}
		}
		
		return -1;
	}
	
	int FindUIScrollBarIndexByInstanceID(int _instanceID)
	{
		for(int i = 0; i < uiScrollBarList.Count ; ++i)
		{
			if(uiScrollBarList[i].go.GetInstanceID() == _instanceID)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Returns the first match, or -1 when no bar shows that item.
	/// </summary>
	int FindUIScrollBarIndexByScrollIndex(int _scrollIndex)
	{
		for(int i = 0; i < uiScrollBarList.Count ; ++i)
		{
			if(uiScrollBarList[i].scrollItemIndex == _scrollIndex)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	int FindUIScrollBarInstanceIDByScrollID(int _scrollID)
	{
		// 현재 UIScrollBar를 한바퀴 돌면서 맞는 ScrollID + parentID 가 가능한 리스트를 찾는다
		for(int uiScrollIndex = 0; uiScrollIndex < uiScrollBarList.Count ; ++uiScrollIndex)
		{				
			// 부모 아이템 찾기
			int moveUIScrollIndex = uiScrollBarList[uiScrollIndex].scrollItemIndex;
			if(scrollItemList[moveUIScrollIndex].parentID == -1)
			{
				if(scrollItemList[moveUIScrollIndex].ID == _scrollID)
				{
					return uiScrollBarList[uiScrollIndex].go.GetInstanceID();
				}
			}
		
		}
		
		return -1;
	}
	
	/// <summary>
	/// With start 1 and inserted index 2, bars 1, 2, 3… get items 3, 4, 5….
	/// </summary>
	void UpdateUIScrollIndex(int _startUIIndex, int _insertedIndex)
	{
		int uiScrollIndex = _startUIIndex;
		int arrayIndex = 1;
		
		// UIScrollBarList[uiScrollIndex - 1]바로 다음부터 UIScrollBarList의 끝까지 scrollItemIndex data 변경
		while(uiScrollIndex < uiScrollBarList.Count)
		{
			uiScrollBarList[uiScrollIndex].scrollItemIndex = _insertedIndex + arrayIndex;
			++uiScrollIndex;
			++arrayIndex;
		}
	}
	
	bool CanMoveToBottom()
	{
		if(uiScrollBarList[uiScrollBarList.Count - 1].scrollItemIndex < scrollItemList.Count - 1)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Snaps the bar to the tween's end point and stops the tween, so a later finish event cannot
	/// move it again.
	/// </summary>
	void StopTweenPositioning(int _uiScrollIndex)
	{
		if(_uiScrollIndex < 0 || uiScrollBarList.Count <= _uiScrollIndex)
		{
			Debug.LogError("StopTweenPositioning - _uiScrollIndex(" + _uiScrollIndex + ") is invalid");
			return;
		}
		
		// Panel 이동 후 Bar의 Position을 맞추기 위한 작업
		// OnMoveFinished 이벤트가 리스트 이동시 자꾸 호출되므로, 이벤트가 여러번 호출됨. (마지막 위치를 두 번 잡아서 100픽셀 정도 튐)
		// 동시에 TweenPositionFinished 이벤트도 발생하게 되므로 현재 이동중인 TweenPosition을 강제로 멈추게 하자.
		TweenPosition tweenPosition = uiScrollBarList[_uiScrollIndex].go.GetComponent<TweenPosition>();
		if(tweenPosition != null && tweenPosition.enabled)
		{
			uiScrollBarList[_uiScrollIndex].go.transform.localPosition = tweenPosition.to;
			tweenPosition.enabled = false;
		}
	}
	
	// 스크롤되는 ScrollViewBarMessage Depth를 바꾸어 준다
	void UpdateUIScrollDepth(int _uiScrollIndex)
	{
		Vector3 localPos = uiScrollBarList[_uiScrollIndex].go.transform.localPosition;
		uiScrollBarList[_uiScrollIndex].go.transform.localPosition = new Vector3(localPos.x, localPos.y, mParentDepth);
	}
	
	/// <summary>
	/// Clears the items and destroys every bar; nothing is rebuilt here.
	/// </summary>
	public void Init() {		
		scrollItemList.Clear ();
		
		for(int i = 0 ; i < uiScrollBarList.Count ; ++i)
		{
			UIScrollBar uiScrollBar = uiScrollBarList[i];
			GameObject scrollBar = uiScrollBar.go;
			
			Destroy(scrollBar);
		}
		
		uiScrollBarList.Clear ();
		
		topItemIndex = -1;
		oldTopItemIndex = -1;
		bottomItemIndex = -1;
		
		scrollItemMoveCount = 0;
			
		scrollBarClickCount = 0;
	
		mScrollIndex = -1;
		mTargetUIInstanceID = -1;			
	}
//---------------------------------------------------------------------------------------------	
}
