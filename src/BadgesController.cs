using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Grants each badge once, with its coins and xp, when the player reaches its level, and shows it.
/// Must sit on an active object to hear level-ups.
/// </summary>
public class BadgesController : MonoBehaviour
{
    public enum MissionType
    {
        REACHED_50,
        REACHED_100
    }

    [Serializable]
    public class BadgeData
    {
        public MissionType type;
        public string titleKey;
        public string descriptionKey;
        public Sprite image;
        public int coins;
        public int experiance;
    }

    public BadgeData[] badges;

    /// <summary>
    /// The badge icons of the achievements tab, in the order of badges.
    /// </summary>
    public Image[] icons;

    /// <summary>
    /// The badge pop-up (UILinkSaver.badge), which ShowBadgeNotification fills but does not open.
    /// </summary>
    public GameObject badgeNotification;

    private void OnEnable()
    {
        RpgData.OnMissionStatsChanged += OnMissionStatsChanged;
    }

    private void OnDisable()
    {
        RpgData.OnMissionStatsChanged -= OnMissionStatsChanged;
    }

    private void OnMissionStatsChanged(MissionType type)
    {
        var rpg = RpgPlayerController.Instance.RPGSYS;
        if (IsReached(type) || rpg.CurrentLevel < (type == MissionType.REACHED_50 ? 50 : 100))
            return;

        // The flag is set first: the xp below can level up again and raise this event.
        if (type == MissionType.REACHED_50)
            RpgData.IsAlreadyReached50Lvl = true;
        else
            RpgData.IsAlreadyReached100Lvl = true;

        var data = Array.Find(badges, b => b.type == type);
        RpgData.AddCoins(data.coins);
        rpg.IncXp(data.experiance);
        CanvasController.Instance.ShowBadgeNotification(data);
        badgeNotification.SetActive(true);
    }

    public void ShowBadge(int index)
    {
        AchivmentController.Instance.SetDescription(icons[index], badges[index], IsReached(badges[index].type));
    }

    private static bool IsReached(MissionType type)
    {
        return type == MissionType.REACHED_50 ? RpgData.IsAlreadyReached50Lvl : RpgData.IsAlreadyReached100Lvl;
    }
}
