/*
 * Client for a ranking web service. Each call checks that TaltetixConf was initialized, builds a
 * form of string fields with action "a" and app id "id", and POSTs it to TaltetixConf.rank_api_url
 * through HttpUtil. Uploads pack the country code, Base64 data and the facade's unique identifier
 * into one '$'-joined value, and parseData splits that value back out of the list the server
 * returns to build TaltetixRankItem objects. The ranking queries decode JSON with MiniJSON before
 * calling back, while the other calls pass onSuccess straight to HttpUtil. Without init, a call
 * only logs a warning and fires no callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using NorvaDex.Utils;


/// <summary>
/// Plain holder for one ranking entry; parseData fills all four properties from a server row.
/// </summary>
[System.Serializable]
public class TaltetixRankItem{

	public TaltetixRankItem(){

	}

	/// <summary>
	/// unique id for the person
	/// </summary>
	/// <value>The uid.</value>
	public string uid{
		get;
		set;
	}

	/// <value>The score.</value>
	public float score{
		get;
		set;
	}

	/// <value>The data.</value>
	public string data{
		get;
		set;
	}

	/// <value>The country code.</value>
	public string countryCode{
		get;set;
	}
}

public sealed class TaltetixRank {
	
	TaltetixRank(){

	}

	#region common get & set
	/// <summary>
	/// Reads the list as pairs: an even index holds "country$base64data$uid", and the next index
	/// holds that entry's score. E.g. ["CN$&lt;b64&gt;$u7", 120] gives countryCode CN, uid u7,
	/// score 120, and data decoded from &lt;b64&gt;. Rows with fewer than three parts are skipped
	/// along with their score, because i always steps by 2. Parts after the third are ignored. The
	/// count must be even, or the last row reads past the end.
	/// </summary>
	private static List<TaltetixRankItem> parseData(ArrayList data){
		List<TaltetixRankItem> rankList = new List<TaltetixRankItem> ();
		TaltetixRankItem rankItem = null;
		string[] dataArr = null;
		for (int i = 0, len = data.Count; i < len; i+=2) {
			dataArr = ((string)data [i]).Split ('$');
			if(dataArr.Length >= 3){
				rankItem = new TaltetixRankItem ();
				rankItem.uid = dataArr [2];
				rankItem.score = float.Parse (data [i + 1].ToString ());
				rankItem.data = Base64Util.Decode (dataArr [1]);
				rankItem.countryCode = dataArr [0];
				rankList.Add (rankItem);
			}
		}
		return rankList;
	}


	/// <summary>
	/// Gets the rank data
	/// POST
	/// 
	/// a:get
	/// tag:{String} //key of data
	/// id:{appid}
	/// s: start
	/// e: end, -1 if end is less than start
	/// l: level, only if greater than 0
	/// 
	/// return :
	///  json data
	/// 
	/// </summary>
	///
	public static void GetRank(string tag, int start, int end, 
	 	int level, Action<List<TaltetixRankItem>> onSuccess, Action<string> onError = null){

		if (!TaltetixConf.hasInit) {
			Debug.LogWarning("Can't get appid and rank_api_url, please init TaltetixConf first.");
			return ;
		}

		Dictionary<string,string> param = new Dictionary<string, string> ();
		param.Add ("a", "get");
		param.Add ("id", TaltetixConf.appId.ToString ());
		param.Add ("tag", tag);
		param.Add ("s", start.ToString ());
		// An end before start is sent as -1; e.g. s=10, e=5 sends e=-1.
		param.Add ("e", end < start ? "-1" : end.ToString ());
		// level is only sent when positive, so both the default -1 and 0 leave "l" out.
		if (level > 0) {
			param.Add ("l", level.ToString ());
		}
		HttpUtil.POST (TaltetixConf.rank_api_url, param, (string json) => {
			if(json != null && onSuccess != null){
				// The response is read as a JSON array in parseData's pair layout. onSuccess is
				// not called for a null response.
				ArrayList arr = MiniJSON.jsonDecode(json) as ArrayList;
				onSuccess(parseData(arr));
			}
		}, onError);
	}

	/// <param name="tag">Tag.</param>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	/// <param name="level">Level.</param>
	/// <param name="onSuccess">On success.</param>
	/// <param name="onError">On error.</param>
	public static void GetWeekRank(string tag, int start, int end, 
	         int level, Action<int,List<TaltetixRankItem>> onSuccess, Action<string> onError = null){
		
		if (!TaltetixConf.hasInit) {
			Debug.LogWarning("Can't get appid and rank_api_url, please init TaltetixConf first.");
			return ;
		}
		
		Dictionary<string,string> param = new Dictionary<string, string> ();
		param.Add ("a", "getw");
		param.Add ("id", TaltetixConf.appId.ToString ());
		param.Add ("tag", tag);
		param.Add ("s", start.ToString ());
		param.Add ("e", end < start ? "-1" : end.ToString ());
		if (level > 0) {
			param.Add ("l", level.ToString ());
		}
		HttpUtil.POST (TaltetixConf.rank_api_url, param, (string json) => {
			if(json != null && onSuccess != null){
				// Here the response is an object. "lt" is parsed into the int first argument, and
				// "lst" holds the pair list for parseData.
				Hashtable lt = MiniJSON.jsonDecode(json) as Hashtable;
				onSuccess(
					int.Parse(lt["lt"].ToString()), 
					parseData(lt["lst"] as ArrayList)
				);
			}
		}, onError);
	}

	/// <summary>
	/// Upload the specified tag, score, level, onSuccess and onError.
	/// </summary>
	/// <param name="tag">Tag.</param>
	/// <param name="score">Score.</param>
	/// <param name="level">Level. -1 default</param>
	/// <param name="onSuccess">On success.</param>
	/// <param name="onError">On error.</param>
	public static void Upload(string tag, float score, string data, int level = -1,
		Action<string> onSuccess = null, Action<string> onError = null){
		
		if (!TaltetixConf.hasInit) {
			Debug.LogWarning("Can't get appid and rank_api_url, please init TaltetixConf first.");
			return ;
		}
		
		Dictionary<string,string> param = new Dictionary<string, string> ();
		param.Add ("a", "set");
		param.Add ("id", TaltetixConf.appId.ToString ());
		param.Add ("tag", tag);
		param.Add ("s", score.ToString ());
		TaltetixFacade facade = TaltetixFacade.Instance;
		// Builds the same '$' layout that parseData splits: country code, Base64 of the caller's
		// data, then the unique identifier. The data parameter is overwritten with this packed
		// string.
		data = string.Format ("{0}${1}${2}", facade.GetCountryCode (), 
		                      Base64Util.Encode(data), facade.GetUniqueIdentifier ());
		param.Add ("v", data);
		if(level > 0){
			param.Add ("l", level.ToString ());
		}

		HttpUtil.POST (TaltetixConf.rank_api_url, param, onSuccess, onError);
	}

	/// <param name="tag">Tag.</param>
	/// <param name="item">Item.</param>
	/// <param name="level">Level.</param>
	/// <param name="onSuccess">On success.</param>
	/// <param name="onError">On error.</param>
	public static void Upload(string tag, TaltetixRankItem item, int level = -1,
	    Action<string> onSuccess = null, Action<string> onError = null){

		// A null item sends nothing and fires no callback. item.uid and item.countryCode are
		// ignored, because Upload takes both from the facade.
		if (item != null) {
			Upload(tag, item.score, item.data, level, onSuccess, onError);
		}
	}

	/// <param name="tag">Tag.</param>
	/// <param name="data">Data.</param>
	/// <param name="level">Level.</param>
	/// <param name="onSuccess">On success.</param>
	/// <param name="onError">On error.</param>
	public static void GetSelf(string tag, string data, int level = -1,Action<string> onSuccess = null, 
		Action<string> onError = null){
		
		if (!TaltetixConf.hasInit) {
			Debug.LogWarning("Can't get appid and rank_api_url, please init TaltetixConf first.");
			return ;
		}
		
		Dictionary<string,string> param = new Dictionary<string, string> ();
		// Same action as GetRank, but it sends "v" instead of a start/end range. data goes as
		// given, not packed or Base64-encoded as in Upload.
		param.Add ("a", "get");
		param.Add ("id", TaltetixConf.appId.ToString ());
		param.Add ("tag", tag);
		param.Add ("v", data);
		if (level > 0) {
			param.Add ("l", level.ToString ());
		}
		HttpUtil.POST (TaltetixConf.rank_api_url, param, onSuccess, onError);
	}

	#endregion

	#region about tag and lang

	/// <param name="tag">Tag.</param>
	/// <param name="lang">Language.</param>
	/// <param name="onSuccess">{"title_"+lang}.</param>
	/// <param name="onError">On error.</param>
	public static void GetTagTitle(string tag, string lang = null, Action<string> onSuccess = null, Action<string> onError = null){
		
		if (!TaltetixConf.hasInit) {
			Debug.LogWarning("Can't get appid and rank_api_url, please init TaltetixConf first.");
			return ;
		}
		// With no lang, the system language name is mapped through LangCodeMap, and a result of
		// "zh" is sent as "zh-CN".
		lang = lang == null?Application.systemLanguage.ToString():lang;
		lang = LangCodeMap.GetCode (lang);
		lang = lang == "zh" ? "zh-CN" : lang; //bug - zh is not support
		Dictionary<string,string> param = new Dictionary<string, string> ();
		param.Add ("a", "tag");
		param.Add ("id", TaltetixConf.appId.ToString ());
		param.Add ("tag", tag);
		param.Add ("l", lang);
		HttpUtil.POST (TaltetixConf.rank_api_url, param, onSuccess, onError);
	}

	/// <param name="lang">Language.</param>
	/// <param name="onSuccess">{"tag":"title_"+lang}.</param>
	/// <param name="onError">On error.</param>
	public static void GetTagTitles(string lang = null, Action<string> onSuccess = null, Action<string> onError = null){
		if (!TaltetixConf.hasInit) {
			Debug.LogWarning("Can't get appid and rank_api_url, please init TaltetixConf first.");
			return ;
		}
		// Same language handling as GetTagTitle. Action "tags" sends no tag field.
		lang = lang == null?Application.systemLanguage.ToString():lang;
		lang = LangCodeMap.GetCode (lang);
		lang = lang == "zh" ? "zh-CN" : lang; //bug - zh is not support
		Dictionary<string,string> param = new Dictionary<string, string> ();
		param.Add ("a", "tags");
		param.Add ("id", TaltetixConf.appId.ToString ());
		param.Add ("l", lang);
		HttpUtil.POST (TaltetixConf.rank_api_url, param, onSuccess, onError);
	}
	#endregion
}
