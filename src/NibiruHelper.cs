/*
 * Wraps a Java helper class reached through AndroidJavaClass, so Unity code can set up gamepad key
 * handling and a simulated cursor, and can read stick, accelerometer, gyro and cursor values. The
 * lazily built singleton first enables NibiruListener, then loads the Java class and calls its
 * onCreate with Unity's current activity. Each wrapper method then forwards its arguments to a
 * matching static Java method. If any step of construction throws, the handle is cleared and each
 * method becomes a no-op or returns 0 or false, so the same calls still run without the Java side.
 * Native callbacks come back through NibiruListener, not through this class.
 */
using UnityEngine;  
public sealed class NibiruHelper  
{   
    /// <summary>
    /// Key code values for the registration and key-up methods below; 19, 21, 22 and 109 are the
    /// same numbers used in the SetAutoKeyUpKeys example.
    /// </summary>
    public const int KEYCODE_L1 = 102;
    public const int KEYCODE_R1 = 103;
    public const int KEYCODE_LEFT = 21;
    public const int KEYCODE_RIGHT = 22;
    public const int KEYCODE_UP = 19;
    public const int KEYCODE_UP_LEFT = 125;
    public const int KEYCODE_UP_RIGHT = 126;
    public const int KEYCODE_DOWN = 20;
    public const int KEYCODE_DOWN_LEFT = 127;
    public const int KEYCODE_DOWN_RIGHT = 128;
    public const int KEYCODE_X = 98;
    public const int KEYCODE_Y = 96;
    public const int KEYCODE_A = 99;
    public const int KEYCODE_B = 97;
    public const int KEYCODE_SELECT = 109;
    public const int KEYCODE_START = 108;
    public const int MOUSE_STICK_MODE_ARROW = 2;
    public const int MOUSE_STICK_MODE_LEFT = 0;
    public const int MOUSE_STICK_MODE_RIGHT = 1;
    /// <summary>
    /// Indices for the axis argument of GetStickAxis. Following that method's table, X and Y are
    /// the left stick, Z and RZ are the right stick, and HAT_X and HAT_Y are the D-pad.
    /// </summary>
    public const int AXIS_X = 0;
    public const int AXIS_Y = 1;
    public const int AXIS_Z = 2;
    public const int AXIS_RZ = 3;
    public const int AXIS_HAT_X = 4;
    public const int AXIS_HAT_Y = 5;

    /// <summary>
    /// Built on first access and then reused. A setup that failed is not retried, so the cached
    /// instance stays in no-op mode.
    /// </summary>
    public static NibiruHelper Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = new NibiruHelper();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Handle to the Java helper class. It is null after a failed setup, and that null is what
    /// every wrapper method checks before calling into Java.
    /// </summary>
    private AndroidJavaClass _helper;
    private static NibiruHelper _instance = null;

    private NibiruHelper()
    {  
        try
        {
            // Reading Instance finds or creates the listener object before the Java side is
            // initialized, so the component that receives native callbacks is present and enabled
            // when onCreate runs.
            NibiruListener.Instance.enabled = true;

            // Any exception from here on, such as a class that can't be loaded, lands in the catch
            // below.
            _helper = new AndroidJavaClass("com.hlsdk.nibiru.NibiruHelper4Unity");
           
            Debug.Log("NibiruHelper : " + _helper);  
            if (_helper != null)
            {
                // UnityPlayer.currentActivity is the Activity Unity runs in. The using blocks
                // release both Java references once onCreate has received the activity.
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
                {  
                    using (AndroidJavaObject act = cls.GetStatic<AndroidJavaObject>("currentActivity")) 
                    {  
                        _helper.CallStatic("onCreate", act); 
                    }  
                }  
            }
        }
        catch (System.Exception e)
        {
            // If onCreate threw after the class loaded, _helper was already set, so it is cleared
            // here to put every method into no-op mode. Only the stack trace is logged.
            Debug.LogWarning(e.StackTrace);
            _helper = null; 
        }
    }
    
    /** 
    叠加按键: keyCode键，key1键间隔时间，key2键间隔时间 
    例：(97,1500n,97) = 97叠加两次，第一次和第二次相差1500ms内长按97; 
    */  
    public void RegisterContinuesKey(int key)  
    {  
        // Like every setter below, this returns silently without a helper, so configuration calls
        // made then are dropped, not queued.
        if (null != _helper)  
        {  
            _helper.CallStatic("registerContinuesKey", key);  
        }  
    }

    /**deafult 500 ms
     */
    public void SetContinuesKeyIntervalTime(int time)  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("setContinuesKeyIntervalTime", time);  
        }  
    }

    public void SetCombKeyIntervalTime(int time)  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("setCombKeyIntervalTime", time);  
        }  
    }

    /** 
    摇杆轴向数值,虚拟手柄playerIndex=0,1,手柄playerIndex > 1 
    例：(0,0)=左摇杆X轴 
        (0,1)=左摇杆Y轴 
        (0,2)=右摇杆X轴 
        (0,3)=右摇杆Y轴 
        (0,4)=D-pad X轴 
        (0,5)=D-pad Y轴 
    */  
    public float GetStickAxis(int player, int axis)  
    {  
        if (null != _helper)  
        {  
            // The type argument fixes the JNI return type, so float here, and double in GetAccAxis
            // and GetGyroAxis, must match what each Java method returns. Without a helper this
            // returns 0, which callers can't tell apart from a real zero reading.
            return _helper.CallStatic<float>("getStickAxis", player, axis);  
        }  
        else  
        {  
            return 0;  
        }  
    }

    public double GetAccAxis(int player, int axis)  
    {  
        if (null != _helper)  
        {  
            // Same forwarding as GetStickAxis, but read as a double; returns 0 without a helper.
            return _helper.CallStatic<double>("getAccAxis", player, axis);  
        }  
        else  
        {  
            return 0;  
        }  
    }

    public double GetGyroAxis(int player, int axis)  
    {  
        if (null != _helper)  
        {  
            // Same pattern as GetAccAxis, returning 0 without a helper.
            return _helper.CallStatic<double>("getGyroAxis", player, axis);  
        }  
        else  
        {  
            return 0;  
        }  
    }

    /** 
    指定按键放开时，系统不发生KEYCODE_DPAD_UP,KEYCODE_DPAD_DOWN,KEYCODE_DPAD_RIGHT,KEYCODE_DPAD_LEFT放开事件
    例：如果此时你用游戏手柄控制，而不是控制器D-PAD摇杆，建议自动上传手柄上左右方向键的放开时间
    例1:int[] upKeys = { 19, 22, 109, 21 }; 
        表示当上下左右键放开是，不发送放开消息，真正的放开时自己收到的的是放开的组合按键KEYCODE_DPAD_UP_RIGHT,表示上右按键放开，其他组合相仿，也可以指定任意键进行自定义
    例2:int[] upKeys = { -1, -1 }; 
        表示不自动上传已经指定按键段事件
    */  
    public void SetAutoKeyUpKeys(int[] keys)  
    {  
        if (null != _helper)  
        {  
            // An int[] is not an object[], so C# wraps it as the single params argument and Java
            // receives one int array.
            _helper.CallStatic("setAutoKeyUpKeys", keys);  
        }  
    }

    /** 
    keyCode键，key1组合按键1，key2组合按键2 
    将两个按键定义为一组组合按键，自动上传消息 
    */  
    public void RegisterCombKey(string keyName, int key1, int key2)  
    {  
        if (null != _helper)  
        {  
            // Both overloads call the same Java name. The argument count, two or three keys,
            // decides which Java overload JNI picks.
            _helper.CallStatic("registerCombKey", keyName, key1, key2);  
        }  
    }

    public void RegisterCombKey(string keyName, int key1, int key2, int key3)  
    {  
        if (null != _helper)  
        {  
            // Three-key form of the call above, sent under the same Java method name.
            _helper.CallStatic("registerCombKey", keyName, key1, key2, key3);  
        }  
    }

    /** 
    以摇杆方式解析D-PAD事件（完全模拟摇杆的KEYCODE_DPAD_LEFT,KEYCODE_DPAD_RIGHT,KEYCODE_DPAD_UP,KEYCODE_DPAD_DOWN事件） 
    例： HatMode，RightStick控制(true), HatMode，LeftStick控制(false) 
    */  
    public void SetSupportStickHatMode(bool flag)  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("setSupportStickHatMode", flag);  
        }  
    }

    /** 
    模拟鼠标开关菜单时机,单位毫秒限制范围[0,8000] 
    例：没有设置默认为0，玩家开启菜单延时1500ms(传入参数为1500) 
    */  
    public void SetAutoCursorDelayTime(long time)  
    {  
        if (null != _helper)  
        {  
            // time is a C# long, so the call is made with a 64-bit argument. The [0,8000] range
            // noted above is not checked here.
            _helper.CallStatic("setAutoCursorDelayTime", time);  
        }  
    }

    /** 
    模拟鼠标显示开关 
    (传入false时，系统所有模拟鼠标控制终止使用) 
    */  
    public void ShowCursor(bool show)  
    {  
        // Logs the helper handle on every call, which shows whether the request can reach Java.
        Debug.Log("ShowCursor : NibiruHelper == " + _helper);  
        if (null != _helper)  
        {  
            _helper.CallStatic("showCursor", show);  
        }   
    }

    /** 
    自定义模拟光标大小 
    (不同设备显示的大小可能不一样，所以提供此接口，多次输入增大光标) 
    */  
    public void SetCursorSize(int w, int h)  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("setCursorSize", w, h);  
        }  
    }

    /** 
    模拟光标模式 
    (false时，按住菜单键显示光标，放开隐藏,true时，按住菜单键隐藏光标，放开显示) 
    */  
    public void SetAutoCursorMode(bool yes)  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("setAutoCursorMode", yes);  
        }  
    }

    /** 
    设置隐藏鼠标按键 
    (设置隐藏鼠标按键,默认隐藏光标返回键为菜单键代替、如需特殊要求自定义keycode不能设置97,96,99,98,108,21,19,22,20) 
    */  
    public void SetHideCursorKey(int keycode)  
    {  
        if (null != _helper)  
        {  
            // The keycode is passed on as is; the codes the note says to avoid are not filtered
            // here.
            _helper.CallStatic("setHideCursorKey", keycode);  
        }  
    }

    /** 
    设置光标偏移像素 
    (正叠加，负减偏移量，自定义显示却不扩展显示用于手柄事件控制) 
    */  
    public void SetCursorPosOffset(int x, int y)  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("setCursorPosOffset", x, y);  
        }  
    }

    /** 
    自定义模拟光标坐标原点 
    (设虚拟原点，无放大、缩小效果坐标原点，对模拟光标限制有效。例设置1920* 1080的原点(2000,2000)，当光标移动到(2920,3080)则被限制在(1920,1080)上) 
    */  
    public void SetCursorOriginPosition(int x, int y)  
    {  
        if (null != _helper)  
        {  
            // GetMouseX and GetMouseY both include this origin, so it shifts the values they
            // report until ResetCursorOriginPosition puts it back at 0,0.
            _helper.CallStatic("setCursorOriginPosition", x, y);  
        }  
    }

    /** 
    重置模拟光标坐标原点 
    (重置模拟光标坐标原点为设备真正屏幕坐标原点0,0，对模拟光标限制有效) 
    */  
    public void ResetCursorOriginPosition()  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("resetCursorOriginPosition");  
        }  
    }

    /** 
    设置光标显示上次游戏当前摇杆光标位置（133版本：进入游戏首次模拟鼠标暂停效果） 
    */  
    public void SetEnableCursorDisplayAtPrePos(bool isEnable)  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("setEnableCursorDisplayAtPrePos", isEnable);  
        }  
    }

    /** 
    获取模拟光标X坐标（加入了OriginPosition原点) 
    */  
    public int GetMouseX()  
    {  
        if (null != _helper)  
        {  
            // Returns 0 without a helper, the same value as a cursor at x 0, so this can't be used
            // to detect a missing helper.
            return _helper.CallStatic<int>("getMouseX");  
        }  
        else  
        {  
            return 0;  
        }  
    }

    /** 
    获取模拟光标Y坐标（加入了OriginPosition原点) 
    */  
    public int GetMouseY()  
    {  
        if (null != _helper)  
        {  
            return _helper.CallStatic<int>("getMouseY");  
        }  
        else  
        {  
            return 0;  
        }  
    }

    /** 
    自定义模拟光标灵敏度,每次移动间隔时间 
    (默认每10ms移动1像素，setSensitivity(1,10),设置3px/3ms,移动更快，此函数负数时表示虚拟按键(pad up,down,left,right,a,b,x,y)光标移动速度) 
    */  
    public void SetSensitivity(int stepPixel, int intervalTime)  
    {  
        if (null != _helper)  
        {  
            // Both values go to Java unchanged, including the negative values the note above gives
            // a separate meaning.
            _helper.CallStatic("setSensitivity", stepPixel, intervalTime);  
        }  
    }

    /** 
    设置模拟鼠标使用的按键方式 
    (0:LEFT_STICK 控制模拟鼠标方向，1:RIGHT_STICK 控制模拟鼠标方向，2:D_PAD 控制模拟鼠标方向) 
    */  
    public void SetMouseStick(int mode)  
    {  
        if (null != _helper)  
        {  
            // Pass MOUSE_STICK_MODE_LEFT, MOUSE_STICK_MODE_RIGHT or MOUSE_STICK_MODE_ARROW; other
            // ints are not rejected here.
            _helper.CallStatic("setMouseStick", mode);  
        }  
    }

    /** 
    判断当前模拟鼠标是否显示 
    */  
    public bool IsCursorShow()  
    {  
        if (null != _helper)  
        {  
            // Returns false without a helper, so code that waits for a visible cursor simply stays
            // idle.
            return _helper.CallStatic<bool>("isCursorShow");  
        }  
        else  
        {  
            return false;  
        }  
    }

    /** 
    虚拟手柄是否设置为主控制器 
    */  
    public void SetHostController(bool yes)  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("setHostController", yes);  
        }  
    }

    /** 
    模拟摇杆是否开启 
    */  
    public void SetStickSimService(bool yes)  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("setStickSimService", yes);  
        }  
    }

    /** 
    叠加按键是否开启 
    */  
    public void SetContinuesKeyService(bool yes)  
    {  
        if (null != _helper)  
        {  
            _helper.CallStatic("setContinuesKeyService", yes);  
        }  
    }

    /** 
    是否开启自动上传放开按键 
    */  
    public void SetAutoKeyUpMode(bool yes)  
    {  
        // Switches the key-up behaviour whose keys are chosen with SetAutoKeyUpKeys.
        if (null != _helper)  
        {  
            _helper.CallStatic("setAutoKeyUpMode", yes);  
        }  
    }
}  
