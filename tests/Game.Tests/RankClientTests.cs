/*
 * Checks TaltetixRank against an in-process RankServer. TaltetixConf.hasInit, the
 * TALTETIX_RANK_URL variable and Console.Out belong to the whole process, so the test saves each
 * one and restores it in finally. Before TaltetixFacade.Init, each call only writes a warning.
 * After Init, three uploads are read back through board, range, level and week queries, and then
 * through the self and title calls. The asserts run right after the calls, so they rely on the
 * callbacks having run by then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The game's rank client (TaltetixRank) against the rank server stand-in, in process.
public class RankClientTests
{
    [Fact]
    public void RankCallsOnlyWarnBeforeInitThenReachTheServer()
    {
        List<string> heard = new List<string>();
        Action<string> hear = s => heard.Add(s);
        string tag = "river";
        // The variable's earlier value is saved so that finally can put it back.
        string url = Environment.GetEnvironmentVariable("TALTETIX_RANK_URL");
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        using (RankServer rank = new RankServer())
        {
            try
            {
                // Before Init (as in a fresh process): every call warns and calls back nothing.
                Environment.SetEnvironmentVariable("TALTETIX_RANK_URL", rank.Url);
                TaltetixConf.hasInit = false;
                // Console output is captured so the warnings can be counted.
                Console.SetOut(log);
                TaltetixRank.Upload(tag, 999, "Early", -1, hear, hear);
                TaltetixRank.Upload(tag, new TaltetixRankItem { score = 999, data = "Early" }, -1, hear, hear);
                TaltetixRank.GetRank(tag, 0, -1, -1, l => heard.Add("list"), hear);
                TaltetixRank.GetWeekRank(tag, 0, -1, -1, (t, l) => heard.Add("week"), hear);
                TaltetixRank.GetSelf(tag, "x", -1, hear, hear);
                TaltetixRank.GetTagTitle(tag, "English", hear, hear);
                TaltetixRank.GetTagTitles("English", hear, hear);
                Console.SetOut(console);
                Assert.Empty(heard);
                // Split gives one more piece than there are matches. Seven calls give seven
                // warnings.
                Assert.Equal(7, log.ToString().Split("Warning: Can't get appid and rank_api_url").Length - 1);

                TaltetixFacade.Instance.Init();
                TaltetixRank.Upload(tag, 120, "Ann", -1, hear, hear);
                TaltetixRank.Upload(tag, new TaltetixRankItem { score = 300, data = "Bob" }, -1, hear, hear);
                // Level 2 is a board of its own, so Cid does not appear in the level -1 lists.
                TaltetixRank.Upload(tag, 50, "Cid", 2, hear, hear);
                Assert.Equal(new[] { "ok", "ok", "ok" }, heard);

                List<TaltetixRankItem> board = null, fromSecond = null, level2 = null, week = null;
                int left = -1;
                TaltetixRank.GetRank(tag, 0, 9, -1, l => board = l, hear);
                // Start 1 skips Bob, the top score, and an end of 0 reads to the board's end,
                // which leaves only Ann.
                TaltetixRank.GetRank(tag, 1, 0, -1, l => fromSecond = l, hear); // end < start: to the end
                TaltetixRank.GetRank(tag, 0, 9, 2, l => level2 = l, hear);
                TaltetixRank.GetWeekRank(tag, 0, -1, -1, (t, l) => { left = t; week = l; }, hear);
                Assert.Equal(new[] { "Bob:300", "Ann:120" }, board.Select(i => i.data + ":" + i.score));
                Assert.Equal(TaltetixFacade.Instance.GetUniqueIdentifier(), board[0].uid);
                Assert.Equal(TaltetixFacade.Instance.GetCountryCode(), board[0].countryCode);
                Assert.Equal(new[] { "Ann" }, fromSecond.Select(i => i.data));
                Assert.Equal(new[] { "Cid:50" }, level2.Select(i => i.data + ":" + i.score));
                Assert.Equal(new[] { "Bob", "Ann" }, week.Select(i => i.data));
                // left is the time the week board has left, and it must lie within one week in
                // seconds.
                Assert.InRange(left, 1, 7 * 24 * 3600);

                heard.Clear();
                TaltetixFacade f = TaltetixFacade.Instance;
                // The member string repeats Ann's upload in the form country$base64(data)$uid.
                TaltetixRank.GetSelf(tag, f.GetCountryCode() + "$" + Base64Util.Encode("Ann") + "$" + f.GetUniqueIdentifier(), -1, hear, hear);
                TaltetixRank.GetTagTitle(tag, "English", hear, hear);
                TaltetixRank.GetTagTitles("Chinese", hear, hear);
                Assert.Equal(new[] { "1", "{\"title_en\":\"river\"}", "{\"river\":\"title_zh-CN\"}" }, heard);
            }
            finally
            {
                Console.SetOut(console);
                Environment.SetEnvironmentVariable("TALTETIX_RANK_URL", url);
                // Clearing hasInit keeps later tests from finding the facade already set up.
                TaltetixConf.hasInit = false;
            }
        }
    }
}
