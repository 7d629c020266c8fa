/*
 * Quits the application when Escape or Home goes down in any frame.
 */
using UnityEngine;

public class Test : MonoBehaviour {

    void Awake()
    {
        enabled = true;
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            Application.Quit();
        }
    }
}
