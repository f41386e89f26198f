/*
 * Sets the parts book's part type to this button's inspector string and rebuilds its list. The
 * same file also holds PartBookClass, a plain holder of per-part values.
 */
using UnityEngine;

public class CsSelectPartButton : MonoBehaviour {

	
	public string strSelectPartType;
	public PartsBookManager BookManager;

	void ButtonClick () 
	{
		BookManager.partType = strSelectPartType;
		BookManager.UpdatePartList();
	}
}
/// <summary>
/// A plain data holder with public fields only. The empty constructor leaves numbers at 0, strings
/// at null and bHave at false until a caller assigns them.
/// </summary>
public class PartBookClass  
{
	public string   partcode;	        		
	public string   parttype;	                
	public string   partname;	                
	public int   partlevel;	                    
	
	public float   partattack;	                
	public float   partdex;	                    
	public float   parthp;	                        
	public float   partcritical;	            
	public float   partbonusgold;	            
	public float   partbonusscore;	                
	                
	public float   levelattack;	                
	public float   leveldex;	                   
	public float   levelhp;	                       
	public float   levelcritical;	            
	public float   levelbonusgold;	            
	public float   levelbonusscore;	                
	                
	/// <summary>
	/// Integer codes, read by CsDetail's ability switches, where 0 shows no text.
	/// </summary>
	public int   speceialAbility1;	            
	public int   speceialAbility2;	            
	public int   partupgradelevel;	            
	public int   partupgradegold;	            
	
	public int   levellimit;	                
	public int   maxlevel;	                    
	public int   usecountlimit;	                
	public int   IsSelect;	                    
	public int   IsSale;	                    
	                
	/// <summary>
	/// A string code; CsDetail compares it against "A" and "B".
	/// </summary>
	public string   PurchaseType;	            
	public int   MoneyPointPrice;	            
	public int   GoldPrice;	                    
	                
	public bool  bHave;
	
	public PartBookClass()
	{
		
	}
}
