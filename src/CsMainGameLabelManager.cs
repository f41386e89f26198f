/*
 * At Start, fills seven UILabel fields with fixed Simplified Chinese captions: current score,
 * target score, stage, distance, gold gained, boss defeated and fever cleared.
 */
using UnityEngine;

public class CsMainGameLabelManager : MonoBehaviour {
  public UILabel m_labelScore;
  public UILabel m_labelTargetScore;
  public UILabel m_labelStage;
  public UILabel m_labelDistance;
  public UILabel m_labelGetGold;
  public UILabel m_labelBossClear;
  public UILabel m_labelFeverClear;

  // Use this for initialization
  private void Start () {
    m_labelScore.text = "目前得分";
    m_labelTargetScore.text = "目标得分";
    m_labelStage.text = "阶段";
    m_labelDistance.text = "距离";
    m_labelGetGold.text = "获得金币";
    m_labelBossClear.text = "击败 Boss";
    m_labelFeverClear.text = "清除 fever";
  }
}
