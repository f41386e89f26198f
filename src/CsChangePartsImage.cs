/*
 * Renames each part slot and points its sprite at an icon from atlas1, or from atlas2 when atlas1
 * lacks it. It also fills labels with part names from the PartsBookManager on the PartsPopup
 * object. Slots are found through child sprites named Background, and a slot's parent name serves
 * as both the part code and the icon key.
 */
using UnityEngine;
using System.Text;


public class CsChangePartsImage : MonoBehaviour {
	// sprite 확장자 구분후 복사하기 위한 것
	
	private PartsBookManager partsBookManager;
	
	const string extension = "_icon";
	
	public UIAtlas atlas1;
    public UIAtlas atlas2;
	
	public string before;
	public string after;
	
	public UISprite[] image_spr;
	public UILabel[] equip_label;
	

	string spr_name;
    
	void Awake () {
        // PartsPopup must exist at Awake; every part code is logged, and the images change only
        // when atlas1 is assigned.
        partsBookManager = GameObject.Find("PartsPopup").GetComponent<PartsBookManager>();

		image_spr = GetComponentsInChildren<UISprite>();
		equip_label = GetComponentsInChildren<UILabel>();

        for (int i = 0; i < partsBookManager.PB.Count; i++)
        {
            Debug.Log("partsBookManager.PB : " + partsBookManager.PB[i].partcode);
        }

		if( atlas1 != null) // 기계가 아닐때
		{
			ChangePartsImage();
		}
	}
	
	public void ChangePartsImage()
	{
		
		for(int i = 0; i < image_spr.Length; i++)
		{	
			
			if(image_spr[i].name.Equals("Background"))
			{		
                spr_name = image_spr[i].gameObject.transform.parent.name;
				StringBuilder name = new StringBuilder (spr_name);
				// The replace only looks in the range that starts at index 0 and spans one
				// character. For example, with before "A" and after "B", a parent named "A01"
				// becomes "B01" and its icon becomes "B01_icon".
				name.Replace ( before, after, 0, 1 );
				image_spr[i].gameObject.transform.parent.name = name.ToString();
				
				image_spr[i].atlas = atlas1;
				// GetSprite 로 스프라이트가 있는지 검색
				// 없으면 다음 아틀라스에서 가져옴
                
                if (image_spr[i].atlas.GetSprite(image_spr[i].gameObject.transform.parent.name + extension) == null)
               { 
                      image_spr[i].atlas = atlas2;
               }
				
				image_spr[i].spriteName = image_spr[i].gameObject.transform.parent.name + extension;
			}
		}
	}
	
	// parts text 변경
	public void ChangePartsText()
	{

        string objname = null;

		foreach (UILabel label in equip_label)
		{
            objname = label.gameObject.transform.parent.name;

            foreach (PartBookClass pbClass in partsBookManager.PB)
            {
                if (pbClass.partcode.Equals(objname))
                {
                    
                    // Each label whose parent name equals a part code gets that part's name, with
                    // every space turned into a line break.
                    label.text = partsBookManager.PB.Find(rhs => rhs.partcode == objname).partname;
                    label.text = ConvertString(label.text);

                }
              
            }
		}
        
	}
	
	public void ChangePetText()
	{
        string objname = null;

		foreach (UILabel label in equip_label)
		{
            for (int i = 0; i < partsBookManager.PB.Count; i++)
            {
                objname = label.gameObject.transform.parent.name;

                foreach (PartBookClass pbclass in partsBookManager.PB)
                {
                    if (pbclass.partcode.Equals(objname))
                    {
                        label.text = pbclass.partname;
                    }
                }
            }
		}
	}
	private string ConvertString(string str)
	{
        // For example, "Iron Arm X" becomes "Iron\nArm\nX".
        string[] strarr = str.Split(' ');

        str = string.Join("\n", strarr);

        StringBuilder name = new StringBuilder(str.ToString());

        return name.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
