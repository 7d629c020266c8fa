/*
 * Builds the menu scene's object tree in code. Node makes chains of named GameObjects, Buttons
 * gives named children a BoxCollider so a touch can hit them, and Label adds a UILabel. Build
 * fills three roots in turn: UIRoot with the menu dialogs, Popup with the loading and message
 * dialogs, and ShowMotos with one boat object per car. It then adds the Sound and SDK objects. The
 * list and object fields the scripts read (AchievementDlg.items, SelectCar.lockObj,
 * SelectCar.carList) are filled here, with counts taken from Global.
 */
using System.Collections.Generic;
using UnityEngine;

// The "Main" scene: the menu and its dialogs, the popups, the boats on show, the sound and the SDK objects,
// with the names and inspector fields that the scripts look up.
public static class MainScene
{
    public static void Build()
    {
        // The path makes four nested objects in one call and returns MainUI, the deepest one.
        Transform ui = Node(null, "UIRoot/Camera/Anchor/MainUI");
        Transform t = Node(ui, "MainDlg");
        t.gameObject.AddComponent<MainMenu>();
        Buttons(t, "play", "help", "more", "rank", "title", "freeCoin", "achievement");

        t = Node(ui, "HelpDlg");
        t.gameObject.AddComponent<HelpDlg>();
        Buttons(t, "backBtn", "rate", "Box");

        t = Node(ui, "RankDlg");
        t.gameObject.AddComponent<RankDlg>();
        Buttons(t, "backBtn");
        // Rows are counted from 0 (Row0, Row1 and so on), unlike the achievement items below,
        // which are counted from 1.
        for (int i = 0; i < Global.MAX_RANK_SIZE; i++)
        {
            Transform row = Node(t, "Row" + i);
            Label(row, "Rank");
            Label(row, "Name");
            Label(row, "Score");
        }

        t = Node(ui, "AchievementDlg");
        AchievementDlg achievements = t.gameObject.AddComponent<AchievementDlg>();
        Buttons(t, "backBtn", "rate", "Box");
        achievements.items = new List<GameObject>();
        // Item1 is added first, so items[0] holds Item1 and items[ACHIEVEMENT_NUMBER - 1] holds
        // the last item.
        for (int i = 1; i <= Global.ACHIEVEMENT_NUMBER; i++)
        {
            Transform row = Node(t, "Item" + i);
            Label(row, "index");
            Label(row, "name");
            Label(row, "introduction");
            Node(row, "new").gameObject.AddComponent<UISprite>();
            // With a single name, Buttons returns that child, so receive is the receiveBtn that
            // the background, label and coin go under.
            Transform receive = Buttons(row, "receiveBtn");
            Node(receive, "Background").gameObject.AddComponent<UISpriteAnimation>().frames = 2;
            Label(receive, "Label").text = "0";
            Node(receive, "Coin").gameObject.AddComponent<UISprite>();
            achievements.items.Add(row.gameObject);
        }

        t = Node(ui, "SelectCar");
        SelectCar select = t.gameObject.AddComponent<SelectCar>();
        Label(Node(t, "TotalCoin"), "CoinNum");
        Label(Node(t, "UnlockCoin"), "CoinNum");
        Buttons(t, "Buy", "Left", "Right", "Back", "Rate", "FreeCoin", "Play", "Box");
        // Sound is both a button and a sprite animation, so Look in Program prints it with its
        // current frame.
        Buttons(t, "Sound").gameObject.AddComponent<UISpriteAnimation>().frames = 2;
        Transform life = Node(t, "Life");
        // Icon1 to IconN, numbered from 1, one per life.
        for (int i = 1; i <= Global.MAX_CAR_LIFE_NUM; i++) Node(life, "Icon" + i).gameObject.AddComponent<UISprite>();
        select.lockObj = Node(t, "Lock").gameObject;
        select.lockObj.AddComponent<UISprite>();

        // A second root apart from UIRoot. Names such as OK and Rate recur under several dialogs,
        // so a path like RateDlg/Rate picks one of them.
        Transform popup = Node(null, "Popup");
        popup.gameObject.AddComponent<UIPanel>();
        Transform p = Node(popup, "Camera/Anchor/PopupUI");
        Node(p, "Background").gameObject.AddComponent<UISprite>();
        t = Node(p, "Loading");
        t.gameObject.AddComponent<Loading>();
        // Both components go on one object, since Loading reads the progress of this AsyncLoader.
        t.gameObject.AddComponent<AsyncLoader>();
        Label(t, "Num");
        Node(p, "QuitDlg").gameObject.AddComponent<QuitDlg>();
        t = Node(p, "NotEnoughGoldDlg");
        t.gameObject.AddComponent<NotEnoughGoldDlg>();
        Label(t, "Cost");
        Buttons(t, "OK");
        t = Node(p, "CarNotBuyDlg");
        // This dialog uses the general MessageDlg component.
        t.gameObject.AddComponent<MessageDlg>();
        Buttons(t, "OK");
        t = Node(p, "RateDlg");
        t.gameObject.AddComponent<RateDlg>();
        Buttons(t, "Rate", "Later");
        t = Node(p, "FreeGoldDlg");
        t.gameObject.AddComponent<FreeGoldDlg>();
        Label(t, "Gold");
        Buttons(t, "Yes");

        Transform show = Node(null, "ShowMotos");
        Transform boats = Node(show, "ShowMotosContainer");
        Node(show, "Panel");
        select.carList = new List<GameObject>();
        // carList[i - 1] holds Boat i, so index 0 is Boat1.
        for (int i = 1; i <= Global.TOTAL_CAR; i++) select.carList.Add(Node(boats, "Boat" + i).gameObject);

        GameObject sound = new GameObject("Sound");
        // The menu plays one sound, the click (clip 0).
        sound.AddComponent<IceSoundManager>().channels = new[] { new IceSoundManager.Channel { name = Global.SOUND, clips = new[] { new AudioClip { name = Global.AU_CLICK } } } };
        sound.AddComponent<SoundManager>();
        new GameObject("TaltetixInit").AddComponent<TaltetixInit>();
    }

    // A chain of new objects along the path "A/B/C" under parent; returns the last.
    static Transform Node(Transform parent, string path)
    {
        // A plain name gives one object. Each new object is parented to the one before it, and a
        // null parent makes the first one a root.
        foreach (string name in path.Split('/'))
        {
            Transform t = new GameObject(name).transform;
            t.parent = parent;
            parent = t;
        }
        return parent;
    }

    // Clickable children: each has a BoxCollider, as NGUI buttons do; returns the last.
    static Transform Buttons(Transform parent, params string[] names)
    {
        // With no names the loop never runs and null is returned.
        Transform t = null;
        foreach (string name in names)
        {
            t = Node(parent, name);
            t.gameObject.AddComponent<BoxCollider>();
        }
        return t;
    }

    /// <summary>
    /// Returns the UILabel so callers can set its text, as the receive button's label does.
    /// </summary>
    static UILabel Label(Transform parent, string name) => Node(parent, name).gameObject.AddComponent<UILabel>();
}
