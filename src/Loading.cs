/*
 * Shows a loading popup, saves local data, starts an asynchronous level load, then shows the load
 * progress as a whole percentage each frame.
 */
using UnityEngine;

public class Loading : BasePopupUI
{
    private const string MAX_PROGRESS = "100";

    private UILabel num;
    private AsyncLoader loader;

    void Awake()
    {
        // Update stays off until Load has set the label and loader it reads.
        enabled = false;
    }

    public void Load(string level)
    {
        Show();
        if (loader == null)
        {
            loader = GetComponent<AsyncLoader>();
        }

        LocalDB.save();

        num = transform.Find("Num").GetComponent<UILabel>();

        loader.AsyncLoadLevel(level);
        enabled = true;
    }

    void Update()
    {
        num.text = string.Format("{0}", (int)(loader.async.progress*100));
    }
}
