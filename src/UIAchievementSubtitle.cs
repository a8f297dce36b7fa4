/*
 * Swaps between an initial hint and two subtitle texts: enabling shows the hint, and a tile click
 * calls OnHideInitialText to show the subtitles instead.
 */
using UnityEngine;

public class UIAchievementSubtitle : MonoBehaviour
{
    public GameObject initialTextGO;
    public GameObject subtitleText01GO;
    public GameObject subtitleText02GO;

    /// <summary>
    /// Set in Awake, so it refers to whichever instance awoke last.
    /// </summary>
    public static UIAchievementSubtitle Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        initialTextGO.SetActive(true);
        subtitleText01GO.SetActive(false);
        subtitleText02GO.SetActive(false);
    }

    public void OnHideInitialText()
    {
        initialTextGO.SetActive(false);
        subtitleText01GO.SetActive(true);
        subtitleText02GO.SetActive(true);
    }
}
