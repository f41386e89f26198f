/*
 * Keeps the player profile in PlayerPrefs under "PlayerInfo", as Base64 text of a BinaryFormatter
 * stream. Awake reads it back into CsInGamePlayerData.playerInfo and records the result in isLoad.
 * Save first copies the name, character codes and equipment from classPlayer into playerInfo, then
 * writes it. Both look up the GlobalData object on each call, so that object must exist in the
 * scene when they run.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class CsUserDataManager : GnUnitySingleton<CsUserDataManager>
{
	#region Load
	
	CsInGamePlayerData csInGamePlayerData;
	[HideInInspector]
	public bool isLoad;

    void Awake()
    {        
        isLoad = Load();        
    }

    public void Save()  // 로드는 awake에서
    {
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        
        csInGamePlayerData.playerInfo.UserName = csInGamePlayerData.classPlayer.me;
        csInGamePlayerData.playerInfo.mainchacode = csInGamePlayerData.classPlayer.mainchacode;
        csInGamePlayerData.playerInfo.playChar = csInGamePlayerData.classPlayer.playChar;
        csInGamePlayerData.playerInfo.relayChar = csInGamePlayerData.classPlayer.relayChar;
        // The count comes from classPlayer.weapon, so all six classPlayer arrays and all six
        // playerInfo arrays must be at least that long.
        for (int i = 0; i < csInGamePlayerData.classPlayer.weapon.Length; i++)
        {
            csInGamePlayerData.playerInfo.weapon[i] = csInGamePlayerData.classPlayer.weapon[i];
            csInGamePlayerData.playerInfo.gun[i] = csInGamePlayerData.classPlayer.gun[i];
            csInGamePlayerData.playerInfo.head[i] = csInGamePlayerData.classPlayer.head[i];
            csInGamePlayerData.playerInfo.arms[i] = csInGamePlayerData.classPlayer.arms[i];
            csInGamePlayerData.playerInfo.body[i] = csInGamePlayerData.classPlayer.body[i];
            csInGamePlayerData.playerInfo.legs[i] = csInGamePlayerData.classPlayer.legs[i];
        }
        csInGamePlayerData.playerInfo.pet = csInGamePlayerData.classPlayer.pet;
        csInGamePlayerData.playerInfo.card = csInGamePlayerData.classPlayer.card;
        BinaryFormatter bf = new BinaryFormatter();        
        MemoryStream ms = new MemoryStream();

        bf.Serialize(ms, csInGamePlayerData.playerInfo);
        // GetBuffer returns the whole backing array, which can be longer than the written data.
        // Deserialization reads only the object graph, so any trailing bytes are ignored on load.
        PlayerPrefs.SetString ("PlayerInfo", System.Convert.ToBase64String(ms.GetBuffer()));

        Debug.Log ("UserData Save");
    }

	bool Load ()
	{
        csInGamePlayerData = GameObject.Find("GlobalData").GetComponent<CsInGamePlayerData>();
        string loadData = PlayerPrefs.GetString("PlayerInfo");

        // GetString returns an empty string when the key is absent, so a first run yields false
        // and leaves playerInfo untouched.
        if (string.IsNullOrEmpty(loadData) == false)
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new PlayerInfoBinder();
            MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(loadData));
            // If the root object is not a PlayerInfo, the as cast gives null and Load still
            // returns true. A malformed Base64 string or a rejected type throws instead of
            // returning false.
            csInGamePlayerData.playerInfo = bf.Deserialize(ms) as PlayerInfo;
            return true;
        }
        else
        {
            return false;
            
        }
	}

	#endregion Load

	// Only the game's own types and plain runtime types may be read back from the saved data.
	class PlayerInfoBinder : SerializationBinder
	{
		/// <summary>
		/// Resolves each type named in the stream and rejects unresolved types, delegates and
		/// anything under System.Security. Of the remaining types, only those from the PlayerInfo
		/// assembly or from the core library that defines object are returned.
		/// </summary>
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
			if (type == null
				|| typeof(System.Delegate).IsAssignableFrom(type)
				|| (type.Namespace != null && type.Namespace.StartsWith("System.Security"))
				|| (type.Assembly != typeof(PlayerInfo).Assembly && type.Assembly != typeof(object).Assembly))
			{
				throw new SerializationException("Unexpected type in player data: " + typeName);
			}
			return type;
		}
	}
}
