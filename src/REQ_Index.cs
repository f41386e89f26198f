/*
 * Plain data holder of five public string fields, with no methods or validation.
 */
using UnityEngine;
using GameUtils;
using UnityEngine.UI;
using SimpleJSON;
using JsonFx;

#region REQ_Index

public class REQ_Index
{
    public string ClientStatus;
    public string RequestDate;
    public string RequestCode;
    public string Modulus;
    public string Exponent;
}

#endregion
