/*
 * Benchmarks JSON.Instance against LitJson's JsonMapper on one TestObj, timing 100,000
 * serializations and 100,000 parses with each and logging the last result and the elapsed
 * milliseconds.
 */
using UnityEngine;
using System;
using NorvaDex.Json;
public class TestJson : MonoBehaviour {

    // Use this for initialization
    void Start () {
      
        int COUNT = 100000;
        int i = COUNT;

        TestObj o = new TestObj();
        o.name = "sampleuser";
        o.score = 1000;
        o.flag = true;

        string json = null;
        object ret = null;

        // Real time since startup ignores timeScale; the difference times 1000 gives milliseconds
        // for the whole loop.
        float time = Time.realtimeSinceStartup;
        // i-- > 0 tests before decrementing, so the body runs exactly COUNT times.
        while (i-- > 0)
            json = JSON.Instance.ToJSON(o);
        Debug.Log(json);
        Debug.Log("FastJson serialize time : " + (Time.realtimeSinceStartup - time) * 1000.0f);

        i = COUNT;
        time = Time.realtimeSinceStartup;
        while (i-- > 0)
            ret = JSON.Instance.ToObject(json);
        // Logs the runtime type the library produced when given no target type.
        Debug.Log(ret.GetType());
        Debug.Log("FastJson deserialize time : " + (Time.realtimeSinceStartup - time) * 1000.0f);

        i = COUNT;
        time = Time.realtimeSinceStartup;
        while (i-- > 0)
            json = LitJson.JsonMapper.ToJson(o);
        Debug.Log(json);
        Debug.Log("LitJson serialize time : " + (Time.realtimeSinceStartup - time) * 1000.0f);

        i = COUNT;
        time = Time.realtimeSinceStartup;
        // This parses LitJson's own output from the loop above, not the JSON.Instance string.
        while (i-- > 0)
            ret = LitJson.JsonMapper.ToObject(json);
        Debug.Log(ret.GetType());
        Debug.Log("LitJson deserialize time : " + (Time.realtimeSinceStartup - time) * 1000.0f);
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

[Serializable]
public class TestObj
{
    public string name { get; set; }
    public int score { get; set; }
    public bool flag { get; set; }
}
