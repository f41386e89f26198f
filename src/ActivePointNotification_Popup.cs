/*
 * Shows active-point gains one at a time in a label that fades in, holds and fades out, and queues
 * any message that arrives while another is on screen. SetContents turns a type letter and a point
 * string into text, then either starts the tween chain or adds the text to the queue. The fade-in,
 * hold and fade-out callbacks each start the next tween in the chain. After the last fade-out with
 * an empty queue, the object destroys itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class ActivePointNotification_Popup : MonoBehaviour
{
    public UILabel m_lableContents;
    public float m_fFadeInTime;
    public float m_fDuration;
    public float m_fFadeOutTime;
    
    Queue<string> m_quString = new Queue<string>(); // 우선은 문자열을 내보내는 방식으로 하겠음.
    /// <summary>
    /// False from the first shown message until the queue drains. A new message is shown directly
    /// only when this is true and the queue is empty.
    /// </summary>
    bool m_bReady = true;

    /// <summary>
    /// Sets the contents.
    /// </summary>
    /// <param name="_strType">String type. (문자열 A,B,C....)</param>
    /// <param name="_strPoint">String point.(적립된 액티브 포인트)</param>
    public void SetContents(string _strType, string _strPoint)
    {
        // Returns without showing anything when the type is null or empty, or when the point
        // string is not an integer. The parsed value is only a check; the original string is what
        // gets displayed.
        if(string.IsNullOrEmpty(_strType))
        {
            return;
        }

        int iActPoint = 0;
        if(int.TryParse(_strPoint, out iActPoint) == false)
        {
            return;
        }

        // Kept across scene loads so that queued messages keep playing after a scene change.
        DontDestroyOnLoad(gameObject);

        string strTemp = string.Empty;
        // An unmatched letter leaves strTemp empty, so the message then starts with a space.
        switch(_strType)
        {
            case "A":
                strTemp = "参与";
                break;

            case "B":
                strTemp = "玩一局游戏";
                break;

            case "C":
                strTemp = "机器人升级";
                break;

            case "D":
                strTemp = "机甲库 进行特殊抽奖";
                break;

            case "E":
                strTemp = "机甲库 进行普通抽奖";
                break;

            case "F":
                strTemp = "答谢好友";
                break;

            case "G":
                strTemp = "购买魔方";
                break;

            case "H":
                strTemp = "炫耀";
                break;

            case "I":
                strTemp = "打破最高记录";
                break;

            case "J":
                strTemp = "购买石榴石";
                break;

            case "K":
                strTemp = "购买道具";
                break;
        }

        StringBuilder sb = new StringBuilder();
        // Example: type "B" with point "30" gives the B text, a space, then "30AP".
        sb.AppendFormat("{0} {1}{2}", strTemp, _strPoint, "AP");

        if(m_bReady && m_quString.Count <= 0)
        {
            m_lableContents.text = sb.ToString();
            
            UITweener activeTween = TweenAlpha.Begin(gameObject, m_fFadeInTime, 1.0f);
            activeTween.onFinished = OnFinishedFadeIn;
            
            m_bReady = false;
        }
        else
        {
            m_quString.Enqueue(sb.ToString());
        }
    }

    public void OnFinishedFadeIn(UITweener _tween)
    {
        _tween.onFinished = null;

        // Tweening alpha from 1 to 1 changes nothing visible once the fade-in has finished; it
        // acts as a timer of m_fDuration seconds before the fade-out starts.
        UITweener activeTween = TweenAlpha.Begin (gameObject, m_fDuration, 1.0f);
        activeTween.onFinished = OnFinishedDuration;
    }

    public void OnFinishedDuration(UITweener _tween)
    {
        _tween.onFinished = null;

        UITweener activeTween = TweenAlpha.Begin (gameObject, m_fFadeOutTime, 0.0f);
        activeTween.onFinished = OnFinishedFadeOut;
    }

    public void OnFinishedFadeOut(UITweener _tween)
    {
        _tween.onFinished = null;
        
        // An empty queue ends the chain by destroying the object. Otherwise the next queued
        // message fades in, and m_bReady stays false.
        if(m_quString.Count <= 0)
        {
            m_quString.Clear();
            Destroy (gameObject);
        }
        else
        {
            m_lableContents.text = m_quString.Dequeue();

            UITweener activeTween = TweenAlpha.Begin (gameObject, m_fFadeInTime, 1.0f);
            activeTween.onFinished = OnFinishedFadeIn;
            return;
        }

        m_bReady = true;
    }
}
