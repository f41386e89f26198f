// The host's tables for the calls no scene of the game is known to start (job X1) and for the table tool
// (job X2): two scenes of their own, reached with Driver.LoadScene as Unity opens a scene (no game script
// loads them). Only objects, scripts and inspector values.
using EngineHost;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        public static void RegisterTools()
        {
            Driver.Scenes["Tools"] = Tools;
            Driver.Scenes["TableTool"] = TableTool;
        }

        /// <summary>Tools: the public calls that look up only the objects kept from Prologue (Crayg, GlobalData): MyRecord,
        /// CharacterList2, the version check and the automatic BlockPush (it sends at its first Update) on "Tools";
        /// MainChaInfo on an object named "Auth", the object its Start looks up (it keeps nothing from it); CsIntro on
        /// its own object, which it keeps through scene loads.</summary>
        static void Tools()
        {
            Make("Tools", typeof(MyRecord), typeof(CharacterList2), typeof(CsLodingVersionCheck), typeof(BlockPush));
            Make("Auth", typeof(MainChaInfo));
            Make("CsIntro", typeof(CsIntro));
        }

        /// <summary>TableTool: the game's editor tool for the encrypted tables. It writes "versiontable.json" and reads
        /// that file back, beside the data folder, where CsLodingVersionCheck reads the version table.</summary>
        static void TableTool()
        {
            JsonSecurity tool = Make("JsonSecurity", typeof(JsonSecurity)).GetComponent<JsonSecurity>();
            tool.convertJsonName = "versiontable";
            tool.jsonFileName = "versiontable.json";
        }
    }
}
