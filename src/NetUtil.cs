using System;
using UnityEngine;

/// <summary>
/// Network reachability as the device reports it; the answer goes to the callback, if one is given.
/// </summary>
public sealed class NetUtil {

	NetUtil(){}

	public static void checkConnection(Action<bool> callback, float timeout){
		bool connected = Application.internetReachability != NetworkReachability.NotReachable;
		if (callback != null) {
			callback (connected);
		}
	}
}
