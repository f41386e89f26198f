/*
 * Turns a press on this widget into a character switch in the garage. OnPress stores the start
 * position for each UICamera touch ID. OnDrag adds up that touch's movement. On release, a drag
 * whose total reaches dragThreshold moves right or left by the sign of its x. A shorter touch
 * moves by which half of the screen it began on.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsPlayerChangeTouch : MonoBehaviour {

    private GarageManager garageManager;

    /// <summary>
    /// Compared against the magnitude of the summed drag deltas.
    /// </summary>
    public float dragThreshold = 30f;

    protected Dictionary<int, TouchInfo> m_TouchList = new Dictionary<int, TouchInfo>();
    protected class TouchInfo{
        public Vector2 touchPos;
        public Vector2 touchOffset;
    };

    void Start(){
        garageManager = GameObject.Find("GarageManager").GetComponent<GarageManager>();
    }

    /// <summary>
    /// Clearing drops touches whose release will never arrive, so a later press with the same ID
    /// doesn't hit a duplicate key in Add.
    /// </summary>
    void OnDisable(){
        m_TouchList.Clear();
    }

    void OnClick(){

    }

    void OnPress(bool isPressed){
        if(isPressed){
            TouchInfo InfoOut = new TouchInfo();
            InfoOut.touchPos = UICamera.currentTouch.pos;
            InfoOut.touchOffset = Vector2.zero;
            m_TouchList.Add(UICamera.currentTouchID, InfoOut);
        }else{
            TouchInfo InfoOut;
            if(m_TouchList.TryGetValue(UICamera.currentTouchID,out InfoOut)){
                if(InfoOut.touchOffset.magnitude >= dragThreshold){
                    // An x of zero goes left. For example, a drag summing to (0, 40) has magnitude
                    // 40 ≥ 30 and moves left.
                    if(InfoOut.touchOffset.x > 0){
                        garageManager.CharacterRightMove();
                    }else{
                        garageManager.CharacterLeftMove();
                    }
                }else{
                    if(InfoOut.touchPos.x > Screen.width*0.5f){
                        garageManager.CharacterRightMove();
                    }
                    // A tap exactly at the screen's centre matches neither test and does nothing.
                    if(InfoOut.touchPos.x < Screen.width*0.5f){
                        garageManager.CharacterLeftMove();
                    }
                }
                m_TouchList.Remove(UICamera.currentTouchID);
            }
        }
    }

    void OnDrag(Vector2 delta){
        TouchInfo InfoOut;
        if(m_TouchList.TryGetValue(UICamera.currentTouchID, out InfoOut)){
            InfoOut.touchOffset += delta;
        }
    }

}
