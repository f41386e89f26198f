/*
 * Holds shared counters for boosters, EMPs, guns, score, combo, coins and distance as public
 * static MGint fields, so any code can read or replace them without an instance.
 */
using UnityEngine;

public static class DOG
{
    /// <summary>
    /// Each field gets its own new MGint when the class is first used, so none starts null.
    /// </summary>
    public static MGint boostercount = new MGint();
    public static MGint empcount = new MGint();
    public static MGint guncount_current   = new MGint();
    public static MGint guncount_play   = new MGint();
    public static MGint guncount_basic   = new MGint();
    public static MGint guncount_relay  = new MGint();
    public static MGint guncount_friend = new MGint();

    public static MGint score = new MGint();
    public static MGint stageclearscore = new MGint();
    public static MGint combo = new MGint();
    public static MGint maxcombo = new MGint();
    public static MGint getcoin = new MGint();
    public static MGint rundistance = new MGint();
}
