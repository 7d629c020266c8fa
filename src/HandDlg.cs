/*
 * Shows a pointing-hand help popup with one of five fixed messages, chosen by index and clamped
 * into range. The static Positions array holds one placement per message, and Show copies it onto
 * the popup's transform. The upgrade message mirrors the pointer about Y.
 */
using UnityEngine;

public class HandDlg : BasePopupUI {
    private const string HELP_OPEN_ACHIEVEMENT = "See all the achievements\n you can be got.";
    private const string HELP_GET_ACHIEVEMENT = "Click to get the\n achievement rewards.";
    private const string HELP_UPGRADE_MOTO = "Upgrade the moto";
    private const string HELP_ATTACKING_MOTO = "Throw to the NPCMoto in a line";
    private const string HELP_BUYING_MOTO = "Buy this better moto";

    private static readonly string[] HELP_CONTENTS = new string[]{//帮助内容
        HELP_OPEN_ACHIEVEMENT,
        HELP_GET_ACHIEVEMENT,
        HELP_UPGRADE_MOTO,
        HELP_ATTACKING_MOTO,
        HELP_BUYING_MOTO
    };
    /// <summary>
    /// Sized to the message count, one entry per index constant below. Entries are zero vectors
    /// until assigned.
    /// </summary>
    public static Vector3[] Positions = new Vector3[HELP_CONTENTS.Length];  //手指出现的位置
    public static int OPEN_ACHIEVEMENT = 0;
    public static int GET_ACHIEVEMENT = 1;
    public static int UPGRADE_MOTO = 2;
    public static int ATTACKING_MOTO = 3;
    public static int BUYING_MOTO = 4;

    private Transform pointerContainer;
    private UILabel content;

    public void Show(int id)
    {
        // Clamps the index into the array, e.g. -3 becomes 0 and 9 becomes 4.
        id = id < 0 ? 0 : (id >= HELP_CONTENTS.Length ? HELP_CONTENTS.Length - 1 : id);
        Transform trans = transform;
        if (pointerContainer == null)
        {
            pointerContainer = trans.Find("pointerContainer");
        }
        if (id == UPGRADE_MOTO)
        {
            pointerContainer.eulerAngles = new Vector3(0,180,0);
        }
        else
        {
            pointerContainer.eulerAngles = new Vector3(0,0,0);
        }
        if (content == null)
        {
            content = trans.Find("content").GetComponent<UILabel>();
        }
        content.text = HELP_CONTENTS[id];

        // The attacking entry is applied as a world position and all others as local positions, so
        // that entry must hold world coordinates.
        if (id == ATTACKING_MOTO)
        {
            trans.position = Positions[id];
        }
        else
        {
            trans.localPosition = Positions[id];
        }

        base.Show();

        enabled = true;
    }
}
