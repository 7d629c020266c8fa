/*
 * Fills a RankServer board by posting set forms straight to it, with scores from 300 down to 50.
 * It then reads the board back through TaltetixRank.GetRank after Init, with the rank URL set only
 * for that block. The conf fields that Init changes are restored in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// TaltetixRank.GetRank reads a board of members "country$base64(data)$uid": members with fewer than
// three '$' parts are skipped together with their score, and data comes back Base64-decoded.
public class RankParseTests
{
    static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));

    [Fact]
    public async Task GetRankSkipsShortMembersWithTheirScoresAndDecodesData()
    {
        const string tag = "RankParseTests";
        using RankServer server = new RankServer();
        using HttpClient http = new HttpClient();
        // "XX$..$" has two parts and "alone" has one, so both are dropped along with their scores.
        // "FR$..$u4$more" has four parts and is kept, with u4 as its uid.
        foreach ((string member, int score) in new[] {
            ("US$" + B64("Ann") + "$u1", 300), ("XX$" + B64("two parts"), 250), ("JP$" + B64("Zoë 船長") + "$u2", 200),
            ("alone", 150), ("DE$" + B64("Max") + "$u3", 100), ("FR$" + B64("Léa") + "$u4$more", 50) })
        {
            Dictionary<string, string> form = new Dictionary<string, string> {
                ["a"] = "set", ["id"] = Global.APP_ID, ["tag"] = tag, ["s"] = score.ToString(), ["v"] = member };
            (await http.PostAsync(server.Url, new FormUrlEncodedContent(form))).EnsureSuccessStatusCode();
        }

        List<TaltetixRankItem> board = null;
        string error = null;
        (string appId, string url, bool init) = (TaltetixConf.appId, TaltetixConf.rank_api_url, TaltetixConf.hasInit);
        try
        {
            InProcess.WithEnv("TALTETIX_RANK_URL", server.Url, () =>
            {
                TaltetixFacade.Instance.Init();
                // Indices 0 to MAX_RANK_SIZE - 1 ask for a full board.
                TaltetixRank.GetRank(tag, 0, Global.MAX_RANK_SIZE - 1, -1, l => board = l, e => error = e);
            });
        }
        finally
        {
            (TaltetixConf.appId, TaltetixConf.rank_api_url, TaltetixConf.hasInit) = (appId, url, init);
        }

        Assert.Null(error);
        // Order follows the scores, and the data comes back decoded from Base64, accented and
        // non-Latin text included.
        Assert.Equal(new[] { "US Ann u1 300", "JP Zoë 船長 u2 200", "DE Max u3 100", "FR Léa u4 50" },
            board.Select(i => i.countryCode + " " + i.data + " " + i.uid + " " + i.score));
    }
}
