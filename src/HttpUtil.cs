using System;
using System.Collections.Generic;
using System.Net.Http;

/// <summary>
/// Form posts (application/x-www-form-urlencoded). The call blocks until the answer is read, and
/// the callbacks run on the calling thread: the answer's text to onSuccess, a failure's message to
/// onError.
/// </summary>
public sealed class HttpUtil {

	HttpUtil(){}

	private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

	public static void POST(string url, Dictionary<string,string> form, Action<string> onSuccess, Action<string> onError){
		string text;
		try {
			using (HttpResponseMessage response = client.PostAsync (url, new FormUrlEncodedContent (form)).GetAwaiter ().GetResult ()) {
				response.EnsureSuccessStatusCode ();
				text = response.Content.ReadAsStringAsync ().GetAwaiter ().GetResult ();
			}
		} catch (Exception e) {
			if (onError != null) {
				onError (e.Message);
			}
			return;
		}
		if (onSuccess != null) {
			onSuccess (text);
		}
	}
}
