using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The river segments that GameScene lays out, as they become active in the race scene (in process).
public class SceneRuleTests
{
    // GameScene.GetScene: 1 is followed by 4, 4 (one piece) by 0, 2 comes only after 3, and every
    // other kind runs three pieces at a time (Random.Range(2, 3) loops twice), a run may pick itself again.
    [Fact]
    public void SegmentsFollowGetScenesOrder()
    {
        InProcess.Boot();
        Application.LoadLevel("Game");
        // The race waits for the touch to go while the boat cruises on (ST_DEMO): segments keep coming.
        List<int> order = new List<int>();
        HashSet<(SceneObject, float)> seen = new HashSet<(SceneObject, float)>();
        for (int frame = 0; frame < 80000 && !(order.Count > 60 && Runs(order).Count(r => r.idx == 2) >= 2); frame++)
        {
            Player.Run("frames 1");
            SceneObject[] scenes = GameScene.Instance.scenes;
            foreach (SceneObject s in scenes.Where(s => s.gameObject.active && seen.Add((s, s.transform.position.z))).OrderBy(s => s.transform.position.z))
                order.Add(s.idx);
        }
        string seq = string.Join("", order);
        List<(int idx, int n)> runs = Runs(order);
        Assert.True(runs.Count(r => r.idx == 2) >= 2 && runs.Any(r => r.idx == 1), seq);
        for (int i = 1; i < runs.Count; i++)
        {
            if (runs[i - 1].idx == 1) Assert.True(runs[i].idx == 4, "1 not followed by 4: " + seq);
            if (runs[i - 1].idx == 4) Assert.True(runs[i].idx == 0, "4 not followed by 0: " + seq);
            if (runs[i].idx == 2) Assert.True(runs[i - 1].idx == 3, "2 not after 3: " + seq);
        }
        // Whole runs (not the first or the last, which the observation may cut).
        foreach ((int idx, int n) in runs.Skip(1).Take(runs.Count - 2))
            Assert.True(idx == 4 || n % 3 == 0, "run of " + n + " x " + idx + ": " + seq);
    }

    static List<(int idx, int n)> Runs(List<int> order)
    {
        List<(int idx, int n)> runs = new List<(int idx, int n)>();
        foreach (int idx in order)
        {
            if (runs.Count > 0 && runs[^1].idx == idx && idx != 4) runs[^1] = (idx, runs[^1].n + 1);
            else runs.Add((idx, 1));
        }
        return runs;
    }
}
