using UnityEngine;

/// <summary>
/// Relays native SDK messages as static C# events. "onGetFreeGoldSuccess" carries the gold as
/// text, e.g. "100".
/// </summary>
public class TaltetixListener : MonoBehaviour {

	public static event System.Action<int> GetFreeGoldSuccessEvent;

	private static TaltetixListener _instance;

	public static TaltetixListener Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(TaltetixListener)) as TaltetixListener;
				if (!_instance)
				{
					var obj = new GameObject("TaltetixListener");
					_instance = obj.AddComponent<TaltetixListener>();
					DontDestroyOnLoad(obj);
				}
			}
			return _instance;
		}
	}

	// sent from native
	private void onGetFreeGoldSuccess(string gold)
	{
		if (GetFreeGoldSuccessEvent != null)
			GetFreeGoldSuccessEvent(int.Parse(gold));
	}
}
