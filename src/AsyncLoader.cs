using UnityEngine;

/// <summary>
/// Loads a level in the background; Loading reads async.progress while it runs.
/// </summary>
public class AsyncLoader : MonoBehaviour
{
    public AsyncOperation async;

    public void AsyncLoadLevel(string level)
    {
        async = Application.LoadLevelAsync(level);
    }
}
