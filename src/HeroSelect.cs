using UnityEngine;

/// <summary>
/// The hero choice: on each of the two heroes standing in the menu scene, where the first-run camera looks
/// while MenuGUI shows StartGame._strSelectHero. Hero 1 is the man (picture skippers/9, model hero/maleHero),
/// any other value the woman (skippers/10, hero/femaleHero). A click on one sets StartGame._player_hero and
/// calls MenuGUI.ShowInput; the pick is made once a menu visit, and not when the menu is back from a game.
/// </summary>
[System.Serializable]
public class HeroSelect : MonoBehaviour
{
    public int hero;

    void OnMouseDown()
    {
        if (StartGame._backFromGame) return;
        StartGame._player_hero = hero;
        foreach (HeroSelect h in FindObjectsOfType(typeof(HeroSelect)) as HeroSelect[]) Destroy(h);
        (FindObjectOfType(typeof(MenuGUI)) as MenuGUI).ShowInput();
    }
}
