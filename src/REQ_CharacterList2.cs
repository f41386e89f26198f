/*
 * Request body with the same fields as REQ_CharacterList.
 */
using UnityEngine;
using JsonFx;
using SimpleJSON;

public class REQ_CharacterList2
{
    public string clientStatus;
    public string requestDate;
    public string requestCode;
    public long userId;
}
