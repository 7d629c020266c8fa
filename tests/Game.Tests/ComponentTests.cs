/*
 * Checks the game's developer components by putting them in a scene and watching what they do over
 * frames. Some tests use Run.Player, which starts a separate player with fresh prefs and a script
 * of semicolon-separated commands, and then read its text output. The others call Player.Boot to
 * work in process: they build GameObjects with named children, set public fields, step frames with
 * Player.Run and assert on transforms, active flags and LocalDB. Node builds the scene and Near
 * compares positions. Tests that change static state (LocalDB.soundOff, HandDlg.Positions) put it
 * back in finally blocks so later tests see the values they started with.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The developer components, each placed in a scene as the editor would: through the player's
// `add` where that is enough, else built in process with the children and fields it needs.
public class ComponentTests
{
    /// <summary>
    /// Ends with a semicolon so a test can append its own commands directly, and each appended
    /// command runs in whatever state these 200 frames leave.
    /// </summary>
    const string Race = "click play;click Play;frames 200;";

    /// <summary>
    /// In several tests a child made here is never assigned to the component, so the component can
    /// only reach it through the hierarchy; renaming such a child changes what the component finds.
    /// </summary>
    static Transform Node(string name, Transform parent = null)
    {
        Transform t = new GameObject(name).transform;
        t.parent = parent;
        return t;
    }

    /// <summary>
    /// Compares the length of the difference, not each axis: with the default 0.01, (0,0,0) against
    /// (0.006,0.006,0.006) fails at about 0.0104. The message uses the stub's one-decimal ToString,
    /// so two failing vectors can print the same text.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
    {
        Assert.True((expected - actual).magnitude <= within, "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void TestJsonLogsBothLibrariesJsonAndTimings()
    {
        string output = Run.Player(Run.NewPrefs(), "add TestJson");
        // Each library: its JSON (or the type read back) and then its time, in milliseconds.
        string json = Regex.Escape("{\"name\":\"sampleuser\",\"score\":1000,\"flag\":true}");
        // Regex.Escape makes the braces and quotes in the JSON match literally. Each time is
        // matched as [\d.]+, so any value passes. The FastJson block expects a line containing
        // Dictionary after the serialize time, where LitJson expects LitJson.JsonData.
        // Assert.Matches searches, so output before or after the blocks is allowed.
        Assert.Matches(json + @"\nFastJson serialize time : [\d.]+\n.*Dictionary.*\nFastJson deserialize time : [\d.]+\n"
            + json + @"\nLitJson serialize time : [\d.]+\nLitJson.JsonData\nLitJson deserialize time : [\d.]+\n", output);
    }

    [Fact]
    public void KeyTestButtonsMoveTheBoatSideways()
    {
        string output = Run.Player(Run.NewPrefs(), Race + "add KeyTest;where MyMoto;gui left;where MyMoto;gui right;gui right;where MyMoto");
        // Substring(11) skips the 11 characters of "MyMoto at (", and the first comma-separated
        // field is x, parsed in the invariant culture to match the invariant output.
        float[] x = output.Split('\n').Where(l => l.StartsWith("MyMoto at (")).Select(l => float.Parse(l.Substring(11).Split(',')[0], CultureInfo.InvariantCulture)).ToArray();
        // The three where lines give x before any press, after one left press and after two right
        // presses; the values fit one unit per press.
        Assert.Equal(new[] { 0f, -1f, 1f }, x);
    }

    [Fact]
    public void TestQuitsOnEscape()
    {
        // Before the touch to go, Escape does nothing in the race; with Test in the scene it quits.
        string output = Run.Player(Run.NewPrefs(), Race + "key Escape;where MyMoto;add Test;key Escape;where Main Camera");
        // MyMoto is still reported after the first Escape. The missing Main Camera line after the
        // second Escape is what the test takes as the quit.
        Assert.Contains("MyMoto at ", output);
        Assert.DoesNotContain("Main Camera at ", output);
    }

    [Fact]
    public void AutoRotateAroundPointRunsItemOneRoundTheSquareTurningAtEachCorner()
    {
        Player.Boot();
        Transform one = Node("One"), two = Node("Two");
        // The side length asserted below, between 1 and 1.25, fits this collider's x size of 1.
        one.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 0.2f, 1);
        // The corner pose that play begins in: itemOne going up the left side, itemTwo turned onto the top.
        two.position = new Vector3(-0.1f, 0.1f, 0);
        two.eulerAngles = new Vector3(0, 0, -90);
        AutoRotateAroundPoint rotate = new GameObject("Rotate").AddComponent<AutoRotateAroundPoint>();
        rotate.itemOne = one;
        rotate.itemTwo = two;
        List<float> angles = new List<float> { 0 };
        float minX = 0, maxX = 0, minY = 0, maxY = 0;
        // 172 frames is taken as exactly one lap, after which both items must be back at their
        // start.
        for (int i = 0; i < 172; i++)
        {
            Player.Run("frames 1");
            // Rounding comes before % 360, so 359.7 rounds to 360 and is stored as 0. A new angle
            // is added only when it differs from the last one, so each turn must finish within one
            // frame; a gradual turn would add angles in between and fail the assert below.
            float z = MathF.Round(one.eulerAngles.z) % 360;
            if (z != angles.Last()) angles.Add(z);
            minX = Math.Min(minX, one.position.x);
            maxX = Math.Max(maxX, one.position.x);
            minY = Math.Min(minY, one.position.y);
            maxY = Math.Max(maxY, one.position.y);
        }
        // The rotation steps down by 90 each corner, from 0 through 270, 180 and 90 back to 0,
        // which is four turns for the four sides.
        Assert.Equal(new[] { 0f, 270, 180, 90, 0 }, angles);
        // A square path: one side (1) across and down, give or take a frame's step at the corners.
        Assert.Equal(maxX - minX, maxY - minY, 0.01f);
        Assert.InRange(maxX - minX, 1f, 1.25f);
        // One lap later both items are back in the starting pose.
        Near(Vector3.zero, one.position);
        Near(new Vector3(-0.1f, 0.1f, 0), two.position);
        Assert.Equal(270, MathF.Round(two.eulerAngles.z));
    }

    [Fact]
    public void AutoBalloonScalePulsesBetweenMinAndMaxScale()
    {
        Player.Boot();
        AutoBalloonScale balloon = new GameObject("Balloon").AddComponent<AutoBalloonScale>();
        balloon.MinScale = Vector3.one;
        balloon.MaxScale = 2 * Vector3.one;
        balloon.transform.localScale = 1.5f * Vector3.one;
        string visits = "";
        // A pole is added only when it differs from the last one added, so several frames near one
        // end count as a single visit. Starting at 1.5, the object must reach the maximum first
        // and make two full swings within 400 frames.
        for (int i = 0; i < 400; i++)
        {
            Player.Run("frames 1");
            float x = balloon.transform.localScale.x;
            string at = x >= 1.95f ? "max " : x <= 1.05f ? "min " : "";
            if (at != "" && !visits.EndsWith(at)) visits += at;
        }
        Assert.StartsWith("max min max min ", visits);
    }

    [Fact]
    public void DrawLineDrawsSegmentsAsItsChildrenAndClearsThem()
    {
        Player.Boot();
        DrawLine draw = new GameObject("Lines").AddComponent<DrawLine>();
        draw.transform.eulerAngles = new Vector3(0, 0, 30);
        // GetInstance is checked only after a frame has run.
        Player.Run("frames 1");
        Assert.Same(draw, DrawLine.GetInstance());
        draw.Draw(Vector3.zero, new Vector3(0, 1, 0));
        draw.Draw(new Vector3(0, 1, 0), new Vector3(1, 0, 0));
        // Enumerating a Transform yields its children in order, so segs[1] is the second segment
        // drawn.
        Transform[] segs = draw.transform.Cast<Transform>().ToArray();
        Assert.Equal(new[] { "LineSeg0", "LineSeg1" }, segs.Select(t => t.name));
        LineRenderer line = segs[1].GetComponent<LineRenderer>();
        Assert.False(line.useWorldSpace);
        // The segment's world rotation matches the 30 degree z turn of its parent, and with
        // useWorldSpace false its points are read in that rotated local space.
        Near(draw.transform.eulerAngles, segs[1].eulerAngles);
        draw.DestroyLineObjs();
        // The children are gone only after this frame, not right after the DestroyLineObjs call.
        Player.Run("frames 1");
        Assert.Equal(0, draw.transform.childCount);
        draw.Draw(Vector3.zero, new Vector3(0, 1, 0));
        // The segment counter is not reset by DestroyLineObjs, so the next name continues at 2.
        Assert.Equal("LineSeg2", draw.transform.Cast<Transform>().Single().name);
        UnityEngine.Object.Destroy(draw.gameObject);
        Player.Run("frames 1");
        Assert.Null(DrawLine.GetInstance());
    }

    [Fact]
    public void SoundButtonSwapsItsButtonsWithTheSoundSetting()
    {
        Player.Boot();
        bool before = LocalDB.soundOff;
        try
        {
            LocalDB.soundOff = false;
            Transform t = Node("Sound");
            SoundButton sound = t.gameObject.AddComponent<SoundButton>();
            foreach (string name in new[] { "SoundOn", "SoundOff" })
            {
                Node(name, t).gameObject.AddComponent<BoxCollider>();
                // The buttons are added in order, SoundOn first and SoundOff second.
                sound.btns.Add(t.Find(name).gameObject);
            }
            Player.Run("frames 1");
            // With soundOff false, the SoundOn button is live after one frame and SoundOff is not.
            Assert.Equal("SoundOn at (0.0, 0.0, 0.0), live\n", Player.Where("SoundOn"));
            Assert.Contains("not live", Player.Where("SoundOff"));
            Player.Run("click SoundOn");
            Assert.True(LocalDB.soundOff);
            Assert.Contains("not live", Player.Where("SoundOn"));
            Player.Run("click SoundOff");
            Assert.False(LocalDB.soundOff);
            // It follows the setting when something else changes it.
            LocalDB.soundOff = true;
            // The button reads the setting in a frame, not only on its own clicks, so it needs
            // this frame to follow the outside change.
            Player.Run("frames 1");
            Assert.Contains("SoundOff at (0.0, 0.0, 0.0), live", Player.Where("SoundOff"));
        }
        finally
        {
            LocalDB.soundOff = before;
        }
    }

    [Fact]
    public void SightTracksItsTargetAndShowsRedWithinRange()
    {
        Player.Boot();
        Transform t = Node("Sight");
        Transform green = Node("SightGreen", t), red = Node("SightRed", t);
        Sight sight = t.gameObject.AddComponent<Sight>();
        // Both markers are inactive right after the component is added, before any Show.
        Assert.False(green.gameObject.active || red.gameObject.active);
        Transform start = Node("Police"), target = Node("Target");
        target.gameObject.AddComponent<BoxCollider>();
        // Both components are added to target before it is wrapped in a PoliceCar below.
        target.gameObject.AddComponent<AudioSource>();
        target.position = new Vector3(3, 0, 40);
        sight.Show(start, new PoliceCar(target));
        // Right after Show, green sits at start's position, which is the origin.
        Near(Vector3.zero, green.position);
        Player.Run("frames 10");
        // Green has caught the target and rides on it; red marks the target's distance in the start's lane.
        Assert.Same(target, green.parent);
        Near(new Vector3(3, 0, 40), green.position);
        Assert.True(red.gameObject.active);
        Near(new Vector3(0, 0, 40), red.position);
        Assert.False(sight.isShouldAttacking());
        target.position = new Vector3(0.5f, 0, 60);
        // No frame runs between the move and this call, so isShouldAttacking works from the
        // positions as they are when it is called.
        Assert.True(sight.isShouldAttacking());
        target.position = new Vector3(0.5f, 0, 200);
        Player.Run("frames 1");
        Assert.False(red.gameObject.active || sight.isShouldAttacking() || sight.isShouldChangeTarget());
        // A target behind the start (z -1 against 0) asks for a new target, while the far one at z
        // 200 did not.
        target.position = new Vector3(0, 0, -1);
        Assert.True(sight.isShouldChangeTarget());
    }

    [Fact]
    public void ConfirmDlgUnfoldsFromTheMiddleAndBlocksTheDialogUnderIt()
    {
        Player.Boot();
        Transform popup = Node("PopupUI");
        Node("Background", popup).gameObject.AddComponent<UISprite>();
        Transform under = Node("Under");
        BoxCollider underButton = Node("Button", under).gameObject.AddComponent<BoxCollider>();
        Transform t = Node("Confirm", popup);
        ConfirmDlg dlg = t.gameObject.AddComponent<ConfirmDlg>();
        UIPanel panel = Node("Panel", t).gameObject.AddComponent<UIPanel>();
        // Up, Down and backgroundMid are laid out before Show, and Show takes these unfolded
        // values as the end of the animation: it starts Up and Down at the middle and
        // backgroundMid at y scale 0.
        Transform bounds = Node("Bounds", t), up = Node("Up", bounds), down = Node("Down", bounds), back = Node("backgroundMid", bounds);
        up.position = new Vector3(0, 100, 0);
        down.position = new Vector3(0, -100, 0);
        back.localScale = new Vector3(4, 2, 1);
        Node("cancelBtn", t).gameObject.AddComponent<BoxCollider>();
        dlg.Show(under.gameObject);
        Near(Vector3.zero, up.position);
        Near(Vector3.zero, down.position);
        Near(new Vector3(4, 0, 1), back.localScale);
        Assert.Equal(0, panel.alpha);
        // The dialog underneath stays unclickable from Show until the cancel below.
        Assert.False(underButton.enabled);
        Player.Run("frames 20");
        Near(new Vector3(0, 100, 0), up.position);
        Near(new Vector3(0, -100, 0), down.position);
        Near(new Vector3(4, 2, 1), back.localScale);
        Assert.Equal(1, panel.alpha, 0.01f);
        // ConfirmDlg has no OnClick, so the click reaches nothing: OnBtnClick is the cancel button's message, set in
        // the editor, and the test plays that message's part.
        Player.Run("click cancelBtn");
        dlg.OnBtnClick();
        Assert.False(popup.gameObject.active || t.gameObject.active);
        Assert.True(underButton.enabled);
    }

    [Fact]
    public void CountDownShowStartsTheWaitingRaceOnATapOnceItsHintIsIn()
    {
        Player.Boot();
        Application.LoadLevel("Game");
        // The loop stops once Game.Instance exists and is in ST_DEMO, with the null check first to
        // avoid a null access. If 400 frames pass first, the assert below fails.
        for (int i = 0; i < 400 && (Game.Instance == null || Game.Instance.state != Game.ST_DEMO); i++) Player.Run("frames 1");
        Assert.Equal(Game.ST_DEMO, Game.Instance.state);
        Transform popup = Node("Popup");
        Node("Background", popup);
        Transform t = Node("CountDown", popup);
        CountDownShow show = t.gameObject.AddComponent<CountDownShow>();
        Transform hint = Node("Hint", t);
        hint.position = new Vector3(0, 100, 0);
        show.nums = new List<GameObject> { Node("3", t).gameObject };
        show.Show();
        // Show moves the hint off to x 1500, whatever its y and z. After 20 frames it ends at x 0
        // with z -1.
        Assert.Equal(1500, hint.position.x);
        Assert.False(show.nums[0].active);
        // Presses without a release (the race's own TouchToGo starts on a release): none while the hint slides in.
        Player.Run("hold on");
        Assert.Equal(Game.ST_DEMO, Game.Instance.state);
        Player.Run("frames 20");
        Near(new Vector3(0, 100, -1), hint.position);
        Player.Run("hold on");
        Assert.Equal(Game.ST_RUN, Game.Instance.state);
        Assert.False(t.gameObject.active || popup.gameObject.active);
    }

    [Fact]
    public void HandDlgShowsTheHintTextAndPlacesTheHand()
    {
        Player.Boot();
        // HandDlg.Positions is a static array shared by every test, so a copy is kept and copied
        // back in finally.
        Vector3[] positions = (Vector3[])HandDlg.Positions.Clone();
        try
        {
            Transform popup = Node("PopupUI");
            // The popup sits at x 100 so local and world positions differ. The UPGRADE_MOTO
            // position is checked as local (world would be 101,2,0), the ATTACKING_MOTO one as
            // world.
            popup.position = new Vector3(100, 0, 0);
            Node("Background", popup);
            Transform t = Node("Hand", popup);
            HandDlg hand = t.gameObject.AddComponent<HandDlg>();
            Transform pointer = Node("pointerContainer", t);
            UILabel content = Node("content", t).gameObject.AddComponent<UILabel>();
            // The popup starts inactive to show that Show turns both the popup and the dialog on.
            popup.gameObject.active = false;
            HandDlg.Positions[HandDlg.UPGRADE_MOTO] = new Vector3(1, 2, 0);
            HandDlg.Positions[HandDlg.ATTACKING_MOTO] = new Vector3(3, 4, 0);
            HandDlg.Positions[HandDlg.BUYING_MOTO] = new Vector3(5, 6, 0);
            hand.Show(HandDlg.UPGRADE_MOTO);
            Assert.True(popup.gameObject.active && t.gameObject.active);
            Assert.Equal("Upgrade the moto", content.text);
            Near(new Vector3(0, 180, 0), pointer.eulerAngles);
            Near(new Vector3(1, 2, 0), t.localPosition);
            hand.Show(HandDlg.ATTACKING_MOTO);
            Assert.Equal("Throw to the NPCMoto in a line", content.text);
            Near(Vector3.zero, pointer.eulerAngles);
            Near(new Vector3(3, 4, 0), t.position);
            // A code with no case of its own (99) gets the BUYING_MOTO text and position.
            hand.Show(99);
            Assert.Equal("Buy this better moto", content.text);
            Near(new Vector3(5, 6, 0), t.localPosition);
        }
        finally
        {
            positions.CopyTo(HandDlg.Positions, 0);
        }
    }
}
