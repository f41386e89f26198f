/*
 * Field-only request shape like the others, adding an isBlockPost integer.
 */
using UnityEngine;
using SimpleJSON;

public class REQ_BlockPost
{
    public string clientStatus;
    public string requestDate;
    public string requestCode;

    public long userId;
    public int isBlockPost;
}
