/// <summary>
/// Settings of the rank service, filled by TaltetixFacade.Init. Rank calls only warn until
/// hasInit is set.
/// </summary>
public sealed class TaltetixConf {

	TaltetixConf(){}

	public static string appId;

	public static string rank_api_url;

	public static bool hasInit;
}
