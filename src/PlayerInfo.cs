using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity's own serializer skips auto-properties, so none of these members show in the Inspector.
/// Only serializers that handle properties or their backing fields will store them.
/// </summary>
[System.Serializable]

public class PlayerInfo
{

    public string UserName { get; set; }
    // 메인 캐릭터 코드
    public string mainchacode { get; set; }
    // 선택한 캐릭터 번호
    public int playChar { get; set; }
	
	//새로 추가
	public int relayChar { get; set; }
    // 최고 콤보수
    public int bestcombo { get; set; }
    // 최고 점수
    public int bestscore { get; set; }
    // 최고 달린 미터
    public int bestrunmeter { get; set; }
    // 최고 얻은 경험치
    public int bestgetexp { get; set; }
    // 최고 획득 골드
    public int bestgetgold { get; set; }
    // 최고 종합점수
    public int besttotalscore { get; set; }
    // 플레이횟수
    public int gameplaycount { get; set; }
    // 토탈 획득 골드
    public int totalgetgold { get; set; }
    // 스테이지 진행상황
    public int savestage { get; set; }
    //현 유저가 보유하고 있는 무기, 총, 머리, 몸, 팔, 다리, 카드, 펫
    public string[] weapon { get; set; }
    public string[] gun { get; set; }
    public string[] head { get; set; }
    public string[] body { get; set; }
    public string[] arms { get; set; }
    public string[] legs { get; set; }
    public string card { get; set; }
    public string pet { get; set; }


    /// <summary>
    /// Each entry pairs a code with its level, and for characters with experience too.
    /// </summary>
    public List<PurchasePartInfo> listPurchaseInfo { get; set; }
    public List<PurchaseChaInfo> listPurchaseChaCode { get; set; }
}

[System.Serializable]
public class PurchasePartInfo
{
    public int PartLevel { get; set; }
    public string PartCode { get; set; }
    public string PartType { get; set; }
}

[System.Serializable]
public class PurchaseChaInfo
{
    public string ChaCode { get; set; }
    public int ChaLevel { get; set; }
    public int ChaExp { get; set; }
}
