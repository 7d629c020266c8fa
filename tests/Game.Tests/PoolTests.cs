/*
 * Tests SafeObjPool<GameObject>, which keeps one pool per integer key. Init sets a key's size and
 * whether it may grow, Add stores an object, Get takes one out, and GC drops destroyed entries.
 * The pools are static, so each test uses its own key to stay apart from the others. Objects are
 * destroyed while pooled to check how Get, Add and GC handle them.
 */
using UnityEngine;
using Xunit;

// SafeObjPool with objects destroyed while pooled (the pools outlive a scene); keys no game pool uses.
public class PoolTests
{
    static GameObject[] Make(int n)
    {
        GameObject[] gs = new GameObject[n];
        for (int i = 0; i < n; i++) gs[i] = new GameObject("pooled" + i);
        return gs;
    }

    [Fact]
    public void GetSkipsDestroyedObjectsAndTakesEachOut()
    {
        const int key = 9201;
        GameObject[] g = Make(3);
        SafeObjPool<GameObject>.Init(key, 3, true);
        foreach (GameObject o in g) SafeObjPool<GameObject>.Add(key, o);
        // The destroyed first entry is passed over. Get returns the rest in the order they were
        // added, then null once the pool is empty.
        Object.DestroyImmediate(g[0]);
        Assert.Same(g[1], SafeObjPool<GameObject>.Get(key));
        Assert.Same(g[2], SafeObjPool<GameObject>.Get(key));
        Assert.Null(SafeObjPool<GameObject>.Get(key));
    }

    [Fact]
    public void AddKeepsNoDuplicatesAndWithoutGrowAtMostSizeUntilGCDropsTheDestroyed()
    {
        const int key = 9202;
        GameObject[] g = Make(3);
        SafeObjPool<GameObject>.Init(key, 2, false);
        SafeObjPool<GameObject>.Add(key, g[0]);
        // Adding g[0] a second time is ignored, so the pool holds g[0] and g[1], which fills its
        // size of 2.
        SafeObjPool<GameObject>.Add(key, g[0]);
        SafeObjPool<GameObject>.Add(key, g[1]);
        Object.DestroyImmediate(g[0]);
        SafeObjPool<GameObject>.Add(key, g[2]);    // full: the destroyed one still holds its place
        // GC removes the destroyed g[0], which frees one place.
        SafeObjPool<GameObject>.GC();
        SafeObjPool<GameObject>.Add(key, g[2]);    // room again
        Assert.Same(g[1], SafeObjPool<GameObject>.Get(key));
        Assert.Same(g[2], SafeObjPool<GameObject>.Get(key));
        Assert.Null(SafeObjPool<GameObject>.Get(key));
    }

    [Fact]
    public void InitEmptiesThePoolAndGrowKeepsAll()
    {
        const int key = 9203;
        GameObject[] g = Make(3);
        SafeObjPool<GameObject>.Add(key, g[0]);
        // Init clears the g[0] added before it. Its size is 1, but grow lets both g[1] and g[2]
        // in.
        SafeObjPool<GameObject>.Init(key, 1, true);
        SafeObjPool<GameObject>.Add(key, g[1]);
        SafeObjPool<GameObject>.Add(key, g[2]);
        Assert.Same(g[1], SafeObjPool<GameObject>.Get(key));
        Assert.Same(g[2], SafeObjPool<GameObject>.Get(key));
        Assert.Null(SafeObjPool<GameObject>.Get(key));
    }
}
