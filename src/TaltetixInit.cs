/*
 * Runs NetUtil.checkConnection in Awake, then TaltetixFacade.Instance.Init in Start.
 */
using UnityEngine;
using NorvaDex.Utils;

public sealed class TaltetixInit : MonoBehaviour {

	public TaltetixInit(){

	}

	void Awake ()
	{
		NetUtil.checkConnection (null, 3);
	}

	void Start()
	{
		TaltetixFacade.Instance.Init ();
	}
}
