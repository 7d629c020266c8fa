using UnityEngine;
using NorvaDex.Patterns;

/// <summary>
/// Plays an effect by id at a world position.
/// </summary>
public static class Effects
{
    /// <summary>
    /// The picked-up coin; the game plays its coin animation.
    /// </summary>
    public const int COIN = 101;

    public static void Show(int id, Vector3 pos, params object[] args)
    {
        switch (id)
        {
            case COIN:
                Facade.Instance.SendNotification(NotificationHelper.PLAY_INGAME_COIN);
                break;
        }
    }
}
