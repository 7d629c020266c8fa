using UnityEngine;
using NorvaDex.Utils;

public sealed class TaltetixInit : MonoBehaviour {

	public TaltetixInit(){

	}

	void Awake ()
	{
		NetUtil.checkConnection (null, 3);
	}

	void OnDestroy()
	{
		// The facade is initialized when this component is destroyed, not at startup.
		TaltetixFacade.Instance.Init ();
	}
}
