/*
 * Loads asset bundles from the packaged application archive through the Unity cache. Start builds
 * the RoboParts bundle path and loads it with the current assetversion, adding each GameObject in
 * it to roboParts. Once CsLogo on this object reports loaded, AssetVersion has stored the version
 * and RoboParts has loaded, Update fills fifteen path builders, one per mob or boss bundle. load
 * becomes true after the RoboParts load or after fifteen successful LoadAsset calls, and GetIsLoad
 * exposes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class ResourcesDownLoad : MonoBehaviour
{
	CsBlocknText csBlocknText;
    CsGlobalData csGlobalData;
    CsInGamePlayerData csInGamePlayerData;
    
    bool load;
	bool oneTimeCheck;
	string assettable;
	bool assettableload;
	bool gameDataLoad;
	string app_path;
	int count;
	
	StringBuilder buildermob1;
	StringBuilder buildermob2;
	StringBuilder buildermobair;
	StringBuilder buildermobtrap;
	StringBuilder buildermobitembox;
    StringBuilder builderboss1;
    StringBuilder builderboss2;
    StringBuilder builderboss3;
    StringBuilder builderboss4;
    StringBuilder builderboss5;
    StringBuilder builderboss6;
    StringBuilder builderboss7;
    StringBuilder builderboss8;
    StringBuilder builderboss9;
    StringBuilder builderboss10;

	void Start () 
	{
		app_path = "jar:file://" + Application.dataPath;
		
		buildermob1 = new StringBuilder();
		buildermob2 = new StringBuilder();
		buildermobair = new StringBuilder();
		buildermobtrap = new StringBuilder();
		buildermobitembox = new StringBuilder();
        builderboss1 = new StringBuilder();
        builderboss2 = new StringBuilder();
        builderboss3 = new StringBuilder();
        builderboss4 = new StringBuilder();
        builderboss5 = new StringBuilder();
        builderboss6 = new StringBuilder();
        builderboss7 = new StringBuilder();
        builderboss8 = new StringBuilder();
        builderboss9 = new StringBuilder();
        builderboss10 = new StringBuilder();
		
        csBlocknText = GameObject.Find("Crayg").GetComponent<CsBlocknText>();
        csGlobalData = GameObject.Find("GlobalData").GetComponent<CsGlobalData>();
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        
		load = false;
		oneTimeCheck = true;
		assettableload = false;
		gameDataLoad = false;
		count = 0;		
		// The request uses the assetversion held at this moment, so a value stored later by
		// AssetVersion does not affect it.
		GameDataLoad();
	}
	
	void GameDataLoad()
	{
		StringBuilder builderp = new StringBuilder();	
		builderp.Append(app_path);
		
		builderp.Append("!/assets/");
		builderp.Append("RoboParts");
		builderp.Append("(And)");
		builderp.Append(".unity3d");		
		StartCoroutine(LoadObjectAsset(builderp.ToString(), csGlobalData.globalData.assetversion));
	}	
	
	void Update () 
	{
	    // All four conditions must hold together. oneTimeCheck is cleared first, so the builders
	    // are filled only once.
	    if(gameObject.GetComponent<CsLogo>().GetIsLoad() && assettableload && gameDataLoad && oneTimeCheck)
		{
			oneTimeCheck = false;
			
			// Each builder receives app_path, then the jar prefix, then its own bundle file name.
			buildermob1.Append(app_path);
			buildermob2.Append(app_path);
			buildermobair.Append(app_path);
			buildermobtrap.Append(app_path);
			buildermobitembox.Append(app_path);
            builderboss1.Append(app_path);
            builderboss2.Append(app_path);
            builderboss3.Append(app_path);
            builderboss4.Append(app_path);
            builderboss5.Append(app_path);
            builderboss6.Append(app_path);
            builderboss7.Append(app_path);
            builderboss8.Append(app_path);
            builderboss9.Append(app_path);
            builderboss10.Append(app_path);

			buildermob1.Append("jar:file://");
			buildermob2.Append("jar:file://");
			buildermobair.Append("jar:file://");
			buildermobtrap.Append("jar:file://");
			buildermobitembox.Append("jar:file://");
            builderboss1.Append("jar:file://");
            builderboss2.Append("jar:file://");
            builderboss3.Append("jar:file://");
            builderboss4.Append("jar:file://");
            builderboss5.Append("jar:file://");
            builderboss6.Append("jar:file://");
            builderboss7.Append("jar:file://");
            builderboss8.Append("jar:file://");
            builderboss9.Append("jar:file://");
            builderboss10.Append("jar:file://");

			buildermob1.Append("!/assets/MobGroup1.unity3d");
			buildermob2.Append("!/assets/MobGroup2.unity3d");
			buildermobair.Append("!/assets/MobGroupAir.unity3d");
			buildermobtrap.Append("!/assets/MobGroupTrap.unity3d");
			buildermobitembox.Append("!/assets/MobGroupItemBox.unity3d");
			builderboss1.Append("!/assets/10001.unity3d");
            builderboss2.Append("!/assets/10002.unity3d");
            builderboss3.Append("!/assets/10003.unity3d");
            builderboss4.Append("!/assets/10004.unity3d");
            builderboss5.Append("!/assets/10005.unity3d");
            builderboss6.Append("!/assets/10006.unity3d");
            builderboss7.Append("!/assets/11003.unity3d");
            builderboss8.Append("!/assets/11004.unity3d");
            builderboss9.Append("!/assets/11005.unity3d");
            builderboss10.Append("!/assets/11006.unity3d");
		}
		
		// Fifteen matches the number of builders above: five mob groups and ten bosses. count only
		// grows in LoadAsset, by one per successful load.
		if(count >= 15)
		{
			load = true;
		}
	}	
	
	public bool GetIsLoad()
	{
		return load;
	}
    
    /// <summary>
    /// Waits for the cache to be ready, then fetches path. A cached copy stored under the same
    /// version is reused; any other version triggers a download. For example, version 3 with a
    /// cached version 3 bundle skips the network.
    /// </summary>
    public IEnumerator LoadObjectAsset(string path, int version)
	{		
		while(!Caching.ready)
		{
			yield return null;
		}
		
		Debug.Log("LoadObjectAsset === " + path + "   version === " + version);
		
		using(WWW asset = WWW.LoadFromCacheOrDownload(path, version))
		{			
			yield return asset;			
			// On failure, the blocking text is removed and a popup with a quit button is shown.
			// gameDataLoad stays false, so Update never fills the builders.
			if(asset.error != null)
			{
                csBlocknText.BlocknTextDelete();
				Debug.Log("ERROR: " + asset.error);                
                
                CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                csTextPopup.Popup("AssetBundle Failed.", "CsGameQuitButton", false);
			}
			else
			{            
				Object[] v_obj = asset.assetBundle.LoadAll();

				foreach ( Object _obj in v_obj ) 
				{				
					// Compares the exact runtime type name, so only GameObject assets are kept and
					// textures, materials and other types are skipped.
					if ( _obj.GetType().Name.Equals("GameObject") ) 
					{	
						csInGamePlayerData.roboParts.Add(_obj as GameObject);						
					}
				}
				
				// Setting load here makes GetIsLoad true without waiting for the fifteen counted
				// bundles. This bundle is not unloaded, unlike the ones in LoadAsset.
				gameDataLoad = true;
				load = true;
			}
		}		
	}
	
	/// <summary>
	/// Fetches a bundle the same way as LoadObjectAsset but keeps none of its objects. A success
	/// only increments count, and the bundle is released afterwards.
	/// </summary>
	public IEnumerator LoadAsset(string path, int version)
	{		
		while(!Caching.ready)
		{
			yield return null;
		}
		
		using(WWW asset = WWW.LoadFromCacheOrDownload(path, version))
		{			
			yield return asset;			
			if(asset.error != null)
			{
                csBlocknText.BlocknTextDelete();
				Debug.Log("ERROR: " + asset.error);
                
                CsTextPopup csTextPopup = GameObject.Find("Crayg").GetComponent<CsTextPopup>();
                csTextPopup.Popup("通信故障。请重启游戏。", "CsGameQuitButton", false);
			}
			else
			{
				Debug.Log("LoadAsset Load Error");
				count++;
			}
			
			// Unload(false) frees the bundle while leaving any objects already loaded from it.
			// After a failure no bundle exists, so the check skips the call.
			if(asset.assetBundle != null)
			{
				asset.assetBundle.Unload(false);
			}
		}		
	}
	
	/// <summary>
	/// Fetches the version text, stores it raw in assettable and parsed in globalData.assetversion,
	/// and raises assettableload. On error it only logs, so assettableload stays false and Update
	/// never fills the builders.
	/// </summary>
	public IEnumerator AssetVersion()
	{
		StringBuilder av = new StringBuilder();
		av.Append("http://assets.example/AssetBundle/");
		av.Append("assetversion.txt");
		WWW www = new WWW(av.ToString());
		
		yield return www;
		
		if (www.error == null)
		{
			assettable = www.data;
			assettableload = true;
            csGlobalData.globalData.assetversion = CsUtil.ConvertStringToInt(assettable);
            

            Debug.Log("csGlobalData.globalData.assetversion : " + csGlobalData.globalData.assetversion);
		}
		else
		{
			Debug.Log("ERROR: " + www.error);
		}
	}
}
