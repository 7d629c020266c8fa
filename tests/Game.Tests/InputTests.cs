/*
 * Tests controller input in process. NibiruListener turns native messages, sent with the player's
 * native command, into static C# events. NibiruHelper is checked off a device, where its reads
 * come back as 0 or false. TaltetixTVInput.IsKeyDown is polled from a MonoBehaviour's Update, as a
 * game script would poll it. The static events and the current culture are shared across the
 * process, so the first test unsubscribes and restores the culture in finally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// Controller input, in process: native messages as the player's `native` command sends them,
// the Nibiru helper off a device, and the TV keys read in a frame.
public class InputTests
{
    [Fact]
    public void NibiruListenerTurnsNativeMessagesIntoItsEvents()
    {
        Player.Boot();
        List<string> heard = new List<string>();
        Action<int, string> combStart = (p, k) => heard.Add("comb start " + p + " " + k);
        Action<int, string> combOver = (p, k) => heard.Add("comb over " + p + " " + k);
        Action<int, int> down = (p, k) => heard.Add("down " + p + " " + k);
        Action<int, int> up = (p, k) => heard.Add("up " + p + " " + k);
        // FormattableString.Invariant keeps the logged floats written with dots even after the
        // culture changes to de-DE below, so the expected 0.5 cannot turn into 0,5 here.
        Action<int, float, float> left = (p, x, y) => heard.Add(FormattableString.Invariant($"left {p} {x} {y}"));
        Action<int, float, float> right = (p, x, y) => heard.Add(FormattableString.Invariant($"right {p} {x} {y}"));
        NibiruListener.OnCombKeyEventStartEvent += combStart;
        NibiruListener.OnCombKeyEventOverEvent += combOver;
        NibiruListener.OnControllerKeyDownEvent += down;
        NibiruListener.OnControllerKeyUpEvent += up;
        NibiruListener.OnLeftStickChangedEvent += left;
        NibiruListener.OnRightStickChangedEvent += right;
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A phone whose locale writes decimals with a comma; native code still sends dots.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
        try
        {
            Assert.NotNull(NibiruListener.Instance);
            foreach (string message in new[] { "onCombKeyEventStart 1:AB", "onCombKeyEventOver 1:AB", "onControllerKeyDown 1:97",
                "onControllerKeyUp 2:99", "onLeftStickChanged 0:0.5:-1", "onRightStickChanged 3:-0.25:1" })
            {
                // Each message is the listener's method name and then colon-separated fields, with
                // the player number first. The player must print nothing for it.
                Assert.Equal("", Player.Run("native NibiruListener " + message));
            }
            // The events fire in the order the messages were sent. A stick value of -1 or 1 is
            // logged without decimals.
            Assert.Equal(new[] { "comb start 1 AB", "comb over 1 AB", "down 1 97", "up 2 99", "left 0 0.5 -1", "right 3 -0.25 1" }, heard);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            NibiruListener.OnCombKeyEventStartEvent -= combStart;
            NibiruListener.OnCombKeyEventOverEvent -= combOver;
            NibiruListener.OnControllerKeyDownEvent -= down;
            NibiruListener.OnControllerKeyUpEvent -= up;
            NibiruListener.OnLeftStickChangedEvent -= left;
            NibiruListener.OnRightStickChangedEvent -= right;
        }
    }

    [Fact]
    public void NibiruHelperOffADeviceAnswersZeroAndFalse()
    {
        Player.Boot();
        NibiruHelper helper = NibiruHelper.Instance;
        // Off a device these calls have no visible effect: IsCursorShow still answers false below
        // after ShowCursor(true).
        helper.ShowCursor(true);
        helper.RegisterCombKey("AB", NibiruHelper.KEYCODE_A, NibiruHelper.KEYCODE_B);
        Assert.Equal(0, helper.GetStickAxis(0, NibiruHelper.AXIS_X));
        Assert.Equal(0, helper.GetAccAxis(0, NibiruHelper.AXIS_Y));
        Assert.Equal(0, helper.GetGyroAxis(0, NibiruHelper.AXIS_Z));
        Assert.Equal(0, helper.GetMouseX());
        Assert.Equal(0, helper.GetMouseY());
        Assert.False(helper.IsCursorShow());
    }

    // Reads the TV keys in each frame, as a game script would.
    class TvKeys : MonoBehaviour
    {
        /// <summary>
        /// Filled by Update. The test clears it before each key so that it holds only the codes
        /// seen in that key's frame.
        /// </summary>
        public readonly List<byte> down = new List<byte>();

        void Update()
        {
            // Probes codes 0 to 12, one more than the twelve mapped keys, so the test can also
            // check that code 12 is never reported.
            for (byte code = 0; code <= 12; code++)
                if (TaltetixTVInput.IsKeyDown(code)) down.Add(code);
        }
    }

    [Fact]
    public void TaltetixTVInputMapsTheTVKeys()
    {
        Player.Boot();
        TvKeys keys = new GameObject("TvKeys").AddComponent<TvKeys>();
        // One frame first, so TvKeys is running its Update before any key is sent.
        Player.Run("frames 1");
        List<string> seen = new List<string>();
        foreach (string key in new[] { "KeypadEnter", "Escape", "UpArrow", "RightArrow", "DownArrow", "LeftArrow",
            "Keypad0", "Keypad1", "Keypad2", "Keypad3", "Keypad4", "Menu", "Home" })
        {
            keys.down.Clear();
            Player.Run("key " + key);
            // Joins the codes seen for this key. An empty join leaves "Home " with a trailing
            // space, meaning no TV code.
            seen.Add(key + " " + string.Join(",", keys.down));
        }
        // Each key gives its TV code in its frame; Home is no TV key (and code 12 none).
        Assert.Equal(new[] { "KeypadEnter 0", "Escape 1", "UpArrow 2", "RightArrow 3", "DownArrow 4", "LeftArrow 5",
            "Keypad0 6", "Keypad1 7", "Keypad2 8", "Keypad3 9", "Keypad4 10", "Menu 11", "Home " }, seen);
    }
}
