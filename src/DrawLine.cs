/*
 * Keeps one reachable instance that draws straight segments as children: each Draw clones a prefab
 * holding a LineRenderer, gives it two local-space points and the current width, and records it,
 * while DestroyLineObjs empties the lists and destroys every child. Awake publishes the instance
 * before Start loads the default prefab, so the plain Draw needs Start to have run unless the path
 * overload comes first.
 */
using UnityEngine;
using NorvaDex;
using System.Collections.Generic;
public class DrawLine : MonoBehaviour
{

    private float lineWidth = 9;//默认的线的宽度
    private const float initPos = -100f;
    private int lineSegIdx;
    private bool isSelected;//是否被选中

    List<Vector3> linePoints;//线的点
    List<Vector3> screenPoints;//点的屏幕坐标
    private Vector3 initPoint;

    private Vector3 curPoint;
    private GameObject lineOrigObj;

    GameObject roleObj;
    List<LineRenderer> lineRenderList;
    private static DrawLine _instance;


    // Use this for initialization
    void Start()
    {
        linePoints = new List<Vector3>();
        screenPoints = new List<Vector3>();
        lineRenderList = new List<LineRenderer>();
        lineOrigObj = Resources.Load("TouchLine/LineSegObj") as GameObject;
    }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    public static DrawLine GetInstance()
    {
        return _instance;
    }

    void Update()
    {
     
    }

    Vector3 GetLinePoint()
    {
        // The z passed is the camera's distance to the plane; for an unrotated camera at z = -10
        // it is 10, which puts the point on the z = 0 plane.
        return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z * (-1)));
    }

    Vector3 GetScreenPoint(Vector3 worldPoint)
    {
        return Camera.main.WorldToScreenPoint(worldPoint);
    }

    public void DestroyLineObjs()
    {
        linePoints.Clear();
        lineRenderList.Clear();
        screenPoints.Clear();
        foreach (Transform t in transform)
        {
            GameObject go = t.gameObject;
            Destroy(go.GetComponent<LineRenderer>());
            // Destroy takes effect at the end of the frame, so removing children while looping
            // over transform does not disturb the loop.
            Destroy(go);
        }
    }

    //绘制线条的宽度
    public void SetLineWidth(float _lineW)
    {
        this.lineWidth = _lineW;
    }

    /// <summary>
    /// 绘制线段
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    public void Draw(Vector3 start, Vector3 end)
    {
        GameObject go = GameObject.Instantiate(lineOrigObj) as GameObject;
        go.name = "LineSeg" + lineSegIdx;
        go.transform.parent = this.transform;
        go.transform.rotation = this.transform.rotation;
        LineRenderer lr = go.GetComponent<LineRenderer>();
        lr.SetVertexCount(2);
        lr.SetWidth(lineWidth, lineWidth);
        lr.SetPosition(0, start);
        lr.SetPosition(1, end);
        lr.useWorldSpace = false;
        // The index is never reset, even by DestroyLineObjs, so segment names stay unique for the
        // object's lifetime.
        lineSegIdx++;
        lineRenderList.Add(lr);


    }

    public void Draw(string objPath, Vector3 start, Vector3 end)
    {
        // The loaded prefab replaces the stored one, so later plain Draw calls keep using it.
        this.lineOrigObj = Resources.Load(objPath) as GameObject;
        Draw(start, end);
    }
}
