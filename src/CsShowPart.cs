/*
 * Builds and browses the list of parts one character can equip for one part type, shows the
 * current entry as a 3D icon, and puts it on the character model. SetPartList fills PI from the
 * part and part-level tables and the player's purchases, and PartShow reads PI at itemcount, so
 * the list must be filled first. PartLeftMove and PartRightMove step itemcount with wrap-around
 * and destroy the old icon before showing the next one. PartNum runs from PartShow. It uses
 * oneTimeCheck to jump to the equipped part once, and after that it only records the index in the
 * per-type countback fields.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One row of part data for the part screen: table stats, stats for the current level, upgrade
/// cost, sale data, and whether the player owns and has selected the part. SetPartList fills it.
/// </summary>
public class PartItemClass
{
	public string partcode;
	public string parttype;
	public string partname;
	public int partlevel;
	
	public float partattack;
	public float partdex;
	public float parthp;
	public float partcritical;
	public float partbonusgold;
	public float partbonusscore;
	
	public float levelattack;
	public float leveldex;
	public float levelhp;
	public float levelcritical;
	public float levelbonusgold;
	public float levelbonusscore;
	
	public int speceialAbility1;
	public int speceialAbility2;
	public int speceialAbility3;
	public int speceialAbility4;
	
	public int partupgradelevel;
	public int partupgradegold;
	public int levellimit;
	public int maxlevel;
	public int usecountlimit;
	/// <summary>
	/// 1 when this part's code equals the player's selected code for this type, otherwise 0.
	/// </summary>
	public int isSelect;
	public int isSale;
	public string purchasetype;
	public int moneypointprice;
	public int goldprice;

    /// <summary>
    /// True when the table marks the part as given, or when the player has a purchase record for
    /// it.
    /// </summary>
    public bool bHave;
}



/// <summary>
/// 파츠 표시용 컴포넌트
/// </summary>
public class CsShowPart : MonoBehaviour 
{
    private CsInGamePlayerData csInGamePlayerData = null;


	/// <summary>
	/// Parts of the current type for the current character, in table order. itemcount is the index
	/// into this list.
	/// </summary>
	public List< PartItemClass > PI = new List< PartItemClass >();	
	
	private UITextLabel 		uiTextLabel			= null;

	private CsMenuSoundSE  		csMenuSoundSE		= null;	

	public GameObject 			partObject    		= null;		// 파츠 스크롤링시 표시되는 파츠들
	public string 				partType            = null;		
	public int 					itemcount;						// 리스트에서 보여주고 있는 파츠들의 배열
	/// <summary>
	/// When true, the next PartShow(true) moves itemcount to the equipped part. Start sets it,
	/// PartNum clears it, and the select button sets it again after rebuilding PI.
	/// </summary>
	public bool 				oneTimeCheck		= false;

	/// <summary>
	/// Last index shown for each type, written by PartNum. Only the field of the currently active
	/// type is changed.
	/// </summary>
	public int 					headcountback		= 0;			// 갯수 되돌리기
	public int 					armscountback		= 0;			// 갯수 되돌리기
	public int 					legscountback		= 0;			// 갯수 되돌리기
	public int 					bodycountback		= 0;			// 갯수 되돌리기
	public int 					weaponcountback		= 0;			// 갯수 되돌리기
	public int 					guncountback		= 0;			// 갯수 되돌리기
	public int 					cardcountback		= 0;			// 갯수 되돌리기
	public int 					petcountback		= 0;			// 갯수 되돌리기

    //--------------------------------------------------------------------------------------------------------
    //Start
    //--------------------------------------------------------------------------------------------------------
    //파츠씬이 활성화 되었을때 실행된느 함수
    private void Awake()
    {
		this.csInGamePlayerData = GameObject.Find( "GlobalData" ).GetComponent< CsInGamePlayerData >();		
		this.csMenuSoundSE			= GameObject.Find( "CCS/SoundManagerSE" ).GetComponent< CsMenuSoundSE >();		
        this.uiTextLabel         	= this.gameObject.GetComponent<UITextLabel>();

  
    }

	//--------------------------------------------------------------------------------------------------------
    //파츠씬이 활성화 되었을때 실행된느 함수
	private void Start()
    {
		oneTimeCheck = true;
	}
	
    //--------------------------------------------------------------------------------------------------------
    //3D 파츠를 보여줌
    public void PartShow( bool flag )
    {
		string _strCharacterName = string.Empty;
		
		int _index = this.csInGamePlayerData.iShowChaIndex;
		
		// Index 0 to 3 picks the model name used below to find the character clone. Any other
		// index leaves the name empty.
		switch( _index )
		{
		case 0 :
			_strCharacterName = "elias";
			break;
		case 1 :
			_strCharacterName = "leira";
			break;
		case 2 :
			_strCharacterName = "varns";
			break;
		case 3 :
			_strCharacterName = "nova";
			break;
		}


		if ( flag == true )
		{
			// This runs before the icon is built because PartNum may move itemcount to the
			// equipped part.
			PartNum();
		}

        // This overwrites partObject without destroying the old icon, so callers call PartDelete
        // first, as the move methods do.
        partObject = Instantiate( Resources.Load("Prefabs/PartIcon/" + PI[ itemcount ].partcode), new Vector3( 1.68f, 1.47f, 0 ), Quaternion.identity ) as GameObject;
        // The layer is set on the whole icon hierarchy, not only the root.
        SetLayerRecursively( partObject, LayerMask.NameToLayer( "2DGUI" ) );
        

        // Scaled down to icon size. After that, each of the four children Star1 to Star4, which
        // the prefab must contain, is moved 0.04 right and 0.005 down in world space.
        partObject.transform.localScale = new Vector3( 0.0038f, 0.0038f, 0.0038f);
        
		// 별 위치 수정
        partObject.transform.FindChild( "Star1" ).transform.position = new Vector3( partObject.transform.FindChild( "Star1" ).transform.position.x + 0.04f, partObject.transform.FindChild( "Star1" ).transform.position.y - 0.005f, partObject.transform.FindChild( "Star1" ).transform.position.z );
        partObject.transform.FindChild( "Star2" ).transform.position = new Vector3( partObject.transform.FindChild( "Star2" ).transform.position.x + 0.04f, partObject.transform.FindChild( "Star2" ).transform.position.y - 0.005f, partObject.transform.FindChild( "Star2" ).transform.position.z );
        partObject.transform.FindChild( "Star3" ).transform.position = new Vector3( partObject.transform.FindChild( "Star3" ).transform.position.x + 0.04f, partObject.transform.FindChild( "Star3" ).transform.position.y - 0.005f, partObject.transform.FindChild( "Star3" ).transform.position.z );
        partObject.transform.FindChild( "Star4" ).transform.position = new Vector3( partObject.transform.FindChild( "Star4" ).transform.position.x + 0.04f, partObject.transform.FindChild( "Star4" ).transform.position.y - 0.005f, partObject.transform.FindChild( "Star4" ).transform.position.z );
		int _int = 0;
		// Maps the part type to a slot index in the garage parts array: C 0, E 1, D 2, F 3, A 4, B
		// 5, Z 6, Y 7. The card and pet types also load their model through the manager.
		switch( this.gameObject.GetComponent< PartSettingManager >().type )
		{
		case "A":
			_int = 4;
			break;
		
		case "B":
			_int = 5;
			break;
		
		case "C":
			_int = 0;
			break;
		
		case "D":
			_int = 2;
			break; 

		case "E":
			_int = 1;
			break;
		
		case "F":
			_int = 3;
			break;
		    
		case "Y":
			this.gameObject.GetComponent< PartSettingManager >().CardLoad( "Prefabs/PartIcon/" + PI[ itemcount ].partcode );
			_int = 7;
			break;
			
		case "Z":
			this.gameObject.GetComponent< PartSettingManager >().PetLoad( "Prefabs/Lobby/" +     PI[ itemcount ].partcode );
			_int = 6;
			break;
		}
			
		// Only equipment types change the character model, because card and pet were already
		// handled in the switch above.
		if ( flag == true && this.gameObject.GetComponent< PartSettingManager >().type != "Y" && this.gameObject.GetComponent< PartSettingManager >().type != "Z" )
		{
	
			GameObject _gameObject = GameObject.Find( _strCharacterName + "(Clone)" ).transform.FindChild( _strCharacterName ).gameObject;

			// Slot 6 is removed first. Then this type's slot is replaced by the roboParts entry
			// whose name matches the part code, and the model is reloaded.
			_gameObject.GetComponent< CsPartsChangeGarage >().PartsRemove( 6 );
			
			_gameObject.GetComponent< CsPartsChangeGarage >().parts[ _int ] = this.csInGamePlayerData.roboParts.Find( rhs => rhs.name.Equals( PI[ itemcount ].partcode ) );
			
	       	_gameObject.GetComponent< CsPartsChangeGarage >().PartsLoad( false );
		}

        this.uiTextLabel.CharLabel();
        this.uiTextLabel.LabelChange();
    }
    //--------------------------------------------------------------------------------------------------------
    //Delete    
    public void PartDelete()
    {
        Destroy( partObject );
    }

     //--------------------------------------------------------------------------------------------------------
    //파츠 왼쪽 이동
    public void PartLeftMove()
    {
		this.gameObject.GetComponent< PartSettingManager >().partseletui.SetActive(false);


        PartDelete();
        
        // Wraps around to the end: with 5 parts, index 0 moves to 4.
        if( itemcount == 0 )
        {
         itemcount = PI.Count - 1;   
        }
        
        else
        {
 	     itemcount--;
        }
        
        PartShow( true );
        Voice( itemcount );
		this.gameObject.GetComponent< PartSettingManager >().ButtonLoad();
    }
     //--------------------------------------------------------------------------------------------------------
    //파츠 오른쪽 이동
    public void PartRightMove()
    {
		this.gameObject.GetComponent< PartSettingManager >().partseletui.SetActive(false);
		
		
        PartDelete();
        // Wraps around to the start: with 5 parts, index 4 moves to 0.
        if( itemcount == PI.Count - 1 )
        {
            itemcount = 0;
        }
        else
        {
            itemcount++;
        }
        
        PartShow( true );
        Voice( itemcount );
		this.gameObject.GetComponent< PartSettingManager >().ButtonLoad();
    }
    
    /// <summary>
    /// Plays a part-specific select sound only for the listed part codes. Any other code stays
    /// silent.
    /// </summary>
    private void Voice( int count )
    {
		switch( PI[ count ].partcode )
		{
		case "ZYA00":
			this.csMenuSoundSE.ZYA00_Select();
			break;
		
		case "ZYB00":
			this.csMenuSoundSE.ZYB00_Select();
			break;
		
		case "ZYC00":
			this.csMenuSoundSE.ZYC00_Select();
			break;
		
		case "ZYD00":
 			this.csMenuSoundSE.ZYD00_Select();
			break;
		
		case "ZYE00":
			this.csMenuSoundSE.ZYE00_Select();
			break;
		
		case "ZYF00":
			this.csMenuSoundSE.ZYF00_Select();
			break;
		
		case "ZYG00":
			this.csMenuSoundSE.ZYG00_Select();
			break;
		
		case "ZYH00":
			this.csMenuSoundSE.ZYH00_Select();
			break;
		
		case "ZYI00":
			this.csMenuSoundSE.ZYI00_Select();
			break;
		
		case "ZYJ00":
 			this.csMenuSoundSE.ZYJ00_Select();
			break;
		}
    }
    
    /// <summary>
    /// On the first call after oneTimeCheck is set, it resets itemcount to 0 and scans all of PI
    /// for the code the character has equipped in this type's slot. If nothing matches, itemcount
    /// stays 0, and if several entries match, the last one wins. Later calls only save itemcount
    /// into the type's countback field.
    /// </summary>
    private void PartNum()
	{
		int _index = this.csInGamePlayerData.iShowChaIndex;
		
		if( oneTimeCheck == true )
		{
			itemcount = 0;
			
			for ( int i = 0; i < PI.Count; ++i )
			{
				switch( this.gameObject.GetComponent< PartSettingManager >().type )
				{
				case "A":
					if ( this.csInGamePlayerData.classPlayer.weapon[ _index ] == PI[i].partcode )
					{
						itemcount = i;
						weaponcountback = itemcount;
					}
					break;
				
				case "B":
					if ( this.csInGamePlayerData.classPlayer.gun[ _index ] == PI[i].partcode )
					{
						itemcount = i;
						guncountback = itemcount;
					}
					break;
				
				case "C":
					if ( this.csInGamePlayerData.classPlayer.head[ _index ] == PI[i].partcode )
					{
						itemcount = i;
						headcountback = itemcount;
					}
					break;
				
				case "D":
					if ( this.csInGamePlayerData.classPlayer.body[ _index ] == PI[i].partcode )
					{
						itemcount = i;
						bodycountback = itemcount;
					}
					break;

				case "E":
					if ( this.csInGamePlayerData.classPlayer.arms[ _index ] == PI[i].partcode )
					{
						itemcount = i;
						armscountback = itemcount;
					}
					break;
				
				case "F":
					if ( this.csInGamePlayerData.classPlayer.legs[ _index ] == PI[i].partcode )
					{
						itemcount = i;
						legscountback = itemcount;
					}
					break;
				
				case "Y":
					if ( this.csInGamePlayerData.classPlayer.card == PI[i].partcode )
					{
						itemcount = i;
						cardcountback = itemcount;
					}
					break;
				
				case "Z":
					if ( this.csInGamePlayerData.classPlayer.pet == PI[i].partcode )
					{
						itemcount = i;
						petcountback = itemcount;
					}
					break;
				
				}
			}
			// Cleared so that browsing keeps the user's position instead of snapping back to the
			// equipped part.
			oneTimeCheck = false;
		}
		else
		{
			switch( this.gameObject.GetComponent< PartSettingManager >().type )
			{
			case "A":
				weaponcountback = itemcount;
				break;
			
			case "B":
				guncountback = itemcount;
				break;
			
			case "C":
				headcountback = itemcount;
				break;
			
			case "D":
				bodycountback = itemcount;
				break;

			case "E":
				armscountback = itemcount;
				break;
			
			case "F":
				legscountback = itemcount;
				break;
		    
			case "Y":
				cardcountback = itemcount;
				break;
			
			case "Z":
				petcountback = itemcount;
				break;
			}
		}			
	}		
	
	/// <summary>
	/// Sets the layer on obj and on every descendant, depth-first. A null obj does nothing.
	/// </summary>
	public void SetLayerRecursively( GameObject obj, int newLayer )
	{
		if ( null == obj )
		{
			return;
		}
		 
		obj.layer = newLayer;
 
		foreach ( Transform child in obj.transform )
		{
			if ( null == child )
			{
				continue;
			}
			SetLayerRecursively( child.gameObject, newLayer );
		}
	}

	/// <summary>
	/// Rebuilds PI for one character and part type from the tables on the TableData object. If that
	/// object or its tables are missing, it logs an error and returns before clearing, so PI keeps
	/// its previous contents.
	/// </summary>
	public void SetPartList( string _strChaCode, string _strPartType )
	{
		this.partType = _strPartType;

		// 각각의 캐릭터마다 다르게 입력함
		string strSelectedPartCode = this.csInGamePlayerData.SelectedPartsCode( _strChaCode, _strPartType );		


		GameObject goTable = GameObject.Find( "TableData" );
		
		if( goTable != null )
		{
			CsLoadingTablePart csLoadingTable          	= goTable.GetComponent<CsLoadingTablePart>();
			CsLoadingTablePartLevel csLoadingTablePart  = goTable.GetComponent<CsLoadingTablePartLevel>();

			if( csLoadingTable == null || csLoadingTablePart == null )
			{
				Debug.LogError("CsLoadingTable is null!!!");
				return;
			}
			
			
			PartItemTable ptPartTable = csLoadingTable.PartTable;
			if( ptPartTable == null )
			{
				Debug.LogError("PartTable is null!!!");
				return;
			}

			PI.Clear();


			// Card (Y) and pet (Z) parts are looked up under the shared key Z0000. Every other
			// type uses the character code.
			string _strKey = ( _strPartType.Equals( "Z" ) || _strPartType.Equals( "Y" ) ) ? "Z0000" : _strChaCode;

			
			PartItemList plPartItemList = ptPartTable.dicPartItemTable[ _strKey ];
			foreach( PartItem piPartItem in plPartItemList.ListPartItem )
			{
				// Rows of other part types stored under the same key are skipped.
				if( piPartItem.PartType.Equals( _strPartType ) == false )
					continue;
					
				PartItemClass _pic = new PartItemClass();
				
				_pic.partcode         = piPartItem.PartCode;
				_pic.parttype         = piPartItem.PartType;
				_pic.partname         = piPartItem.PartName;
				
				
				
				_pic.partattack       = piPartItem.AttackPower;
				_pic.partdex          = piPartItem.Quick;
				_pic.parthp           = piPartItem.HP;
				_pic.partcritical     = piPartItem.Critical;
				_pic.partbonusgold    = piPartItem.BonusGold;
				_pic.partbonusscore   = piPartItem.BonusScore;
	
				_pic.speceialAbility1 = piPartItem.SpecailAbility1;
				_pic.speceialAbility2 = piPartItem.SpecailAbility2;
				_pic.levellimit       = piPartItem.LevelLimit;
				_pic.maxlevel         = piPartItem.MaxLevel;
				_pic.usecountlimit    = piPartItem.UseCountLimit;
				_pic.purchasetype     = piPartItem.Purchasetype;
				_pic.moneypointprice  = piPartItem.MoneyPointPrice;
				_pic.goldprice 		  = piPartItem.GoldPrice;
				_pic.isSale 		  = piPartItem.IsSale;

                // 유저가 구매한 파트에서 인벤토리에 보관한 파트 레벨을 _pic.partlevel 에 저장함
                PurchasePartInfo _purchased = this.csInGamePlayerData.playerInfo.listPurchaseInfo.Find(
                    ( PurchasePartInfo rhs ) => { return rhs.PartCode.Equals( piPartItem.PartCode ); } );


                // Owned parts use their stored level and all others start at 1. A stored level
                // below 1 is raised to 1 just below, so 0 becomes 1.
                _pic.partlevel = _purchased != null ? _purchased.PartLevel : 1;       // 아래에서 boundary check 함
                _pic.bHave = ( piPartItem.IsGive != 0 || _purchased != null ) ? true : false;


                if( _pic.partlevel < 1 )
					_pic.partlevel = 1;


				bool _bSelected = strSelectedPartCode.Equals( _pic.partcode );
				_pic.isSelect = _bSelected ? 1 : 0;

				

				// Level stats and upgrade cost come from the level-table row for this code at its
				// current level. So partupgradegold is the price shown for going from partlevel to
				// partlevel + 1: level 3 reads the level-3 row, and partupgradelevel becomes 4.
				PartLevelInfo _partLevelInfo = csLoadingTablePart.GetPartLevelInfo( _pic.partcode, _pic.partlevel );

				_pic.levelattack       	= _partLevelInfo.LevelAttackPower;
				_pic.leveldex          	= _partLevelInfo.LevelQuick;
				_pic.levelhp           	= _partLevelInfo.LevelHP;
				_pic.levelcritical     	= _partLevelInfo.LevelCritical;
				_pic.levelbonusgold    	= _partLevelInfo.LevelBonusGold;
				_pic.levelbonusscore   	= _partLevelInfo.LevelBonusScore;
				
				_pic.partupgradelevel  	= _pic.partlevel + 1;
				_pic.partupgradegold   	= _partLevelInfo.GoldPrice;

				PI.Add( _pic );
			}
		}
		else
		{
			Debug.LogError("Table object null!!!");
		}
	}
}
