// A plain stand-in for the Unity engine: a camera without drawing. Its projection is a plain
// orthographic one: one world unit is one pixel, screen (0, 0) is the bottom left and the screen's
// centre lies on the camera's axis; a screen point's z is the distance in front of the camera.
namespace UnityEngine;

public class Camera : Behaviour
{
    // The first enabled camera of a live object tagged "MainCamera".
    public static Camera main
    {
        get
        {
            foreach (GameObject go in GameObject.AllLive())
            {
                Camera c = go.tag == "MainCamera" ? go.GetComponent<Camera>() : null;
                if (c != null && c.enabled) return c;
            }
            return null;
        }
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 position) =>
        transform.position + transform.rotation * new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);

    public Ray ScreenPointToRay(Vector3 position) =>
        new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.rotation * Vector3.forward);
}
