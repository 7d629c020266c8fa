/*
 * Receives string messages from the native side on a persistent GameObject, splits each one on ':'
 * and re-raises the parts as typed static events for game code to subscribe to. Instance finds an
 * existing NibiruListener or creates one, and NibiruHelper's constructor reads it before
 * initializing Java so the receiver is in place. A handler does nothing when the string is null or
 * when nobody has subscribed.
 */
using UnityEngine;

public class NibiruListener : MonoBehaviour{

    //组合按键开始
    public static event System.Action<int, string> OnCombKeyEventStartEvent;

    //组合按键结束
    public static event System.Action<int, string> OnCombKeyEventOverEvent;

    //KeyDown
    public static event System.Action<int, int> OnControllerKeyDownEvent;

    //KeyUp
    public static event System.Action<int, int> OnControllerKeyUpEvent;

    //LeftStick
    public static event System.Action<int, float, float> OnLeftStickChangedEvent;

    //RightStick
    public static event System.Action<int, float, float> OnRightStickChangedEvent;

    private static NibiruListener _instance;

    public static NibiruListener Instance
    {
        get
        {
            // Unity's bool conversion treats a destroyed component as false, so a listener
            // destroyed along with its object is looked up again or recreated here.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(NibiruListener)) as NibiruListener;
                if (!_instance)
                {
                    // Created under the name NibiruListener and kept across scene loads, so the
                    // receiver isn't destroyed with a scene.
                    var obj = new GameObject("NibiruListener");
                    _instance = obj.AddComponent<NibiruListener>();	
                    DontDestroyOnLoad(obj);	
                }
            }
            
            return _instance;
        }
    }

    // sent from native 
    private void onCombKeyEventStart(string data)
    {
        if (data == null)
            return;

        // Expected form is "<int>:<name>"; e.g. "3:Jump" raises (3, "Jump"). Only the text between
        // the first and second colon becomes the name.
        string[] datas = data.Split(':');
        if (OnCombKeyEventStartEvent != null)
            OnCombKeyEventStartEvent(int.Parse(datas[0]), datas[1]);
    }
    // sent from native  
    private void onCombKeyEventOver(string data)
    {
        if (data == null)
            return;
        string[] datas = data.Split(':');
        if (OnCombKeyEventOverEvent != null)
            OnCombKeyEventOverEvent(int.Parse(datas[0]), datas[1]);
    }

    // sent from native  
    private void onControllerKeyDown(string data)
    {
        if (data == null)
            return;

        // Form "<int>:<int>"; e.g. "1:97" raises (1, 97). A missing field or a non-number throws.
        string[] datas = data.Split(':');
        if (OnControllerKeyDownEvent != null)
            OnControllerKeyDownEvent(int.Parse(datas[0]), int.Parse(datas[1]));
    }

    // sent from native  
    private void onControllerKeyUp(string data)
    {
        if (data == null)
            return;

        string[] datas = data.Split(':');
        if (OnControllerKeyUpEvent != null)
            OnControllerKeyUpEvent(int.Parse(datas[0]), int.Parse(datas[1]));
    }
    
    // sent from native  
    private void onLeftStickChanged(string data)
    {
        if (data == null)
            return;

        // Form "<int>:<float>:<float>"; e.g. "0:0.5:-1" raises (0, 0.5f, -1f). The floats use
        // invariant culture, so '.' is the decimal point whatever the device locale.
        string[] datas = data.Split(':');
        if (OnLeftStickChangedEvent != null)
            OnLeftStickChangedEvent(int.Parse(datas[0]), float.Parse(datas[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(datas[2], System.Globalization.CultureInfo.InvariantCulture));
    }
    
    // sent from native  
    private void onRightStickChanged(string data)
    {
        if (data == null)
            return;

        string[] datas = data.Split(':');
        // Same layout and parsing as the left stick handler.
        if (OnRightStickChangedEvent != null)
            OnRightStickChangedEvent(int.Parse(datas[0]), float.Parse(datas[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(datas[2], System.Globalization.CultureInfo.InvariantCulture));
    }

}
