/*
 * Shows and buys upgrades for one of four abilities, keeping each ability's level, cooldown,
 * duration and the orb balance in PlayerPrefs. OnEnable starts SetText, which reads the stored
 * level and stats for the chosen abilitytype and writes them into two sets of UI texts. Upgrade
 * checks the orb balance against Cost at the current level, spends orbs, changes a stat through
 * UpgradePref, saves the new level and restarts SetText after 1.3 seconds. currUpgradeNo is shared
 * between them: SetText loads it and Upgrade reads and advances it, so SetText must have run
 * before Upgrade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class AbilityUpgrade : MonoBehaviour
{
    public enum AbilityType
    {
        Dash, Shuriken, Invisibility, shield
    }
    /// <summary>
    /// Selects which PlayerPrefs keys, animator trigger and stat rules this instance uses.
    /// </summary>
    public AbilityType abilitytype;
    /// <summary>
    /// Orb price per level, indexed by the zero-based level; its length is the number of upgrades,
    /// so a level equal to Cost.Length is maxed.
    /// </summary>
    public int[] Cost;
    public Texts texts;
    /// <summary>
    /// Kept in step with texts for the upgrade animation, but it never receives the cost text.
    /// </summary>
    public Texts animationtexts;
    /// <summary>
    /// Zero-based level loaded from PlayerPrefs; a missing key reads as 0.
    /// </summary>
    private int currUpgradeNo;
    public Animator anim;

    void OnEnable()
    {
        StartCoroutine(SetText(0));
    }
    /// <summary>
    /// Upgrade passes 1.3 so the refreshed values appear that long after its animator trigger;
    /// OnEnable passes 0.
    /// </summary>
    IEnumerator SetText(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Each case loads the level and only the stats its ability has, so only Invisibility and
        // shield fill a duration. After the switch the cost text shows Cost[level], or MaxUpgraded
        // once the level reaches Cost.Length, and the level is shown one-based, e.g. stored 2
        // shows 3.
        switch (abilitytype)
        {
            case AbilityType.Dash:
                currUpgradeNo = PlayerPrefs.GetInt("dashcurrUpgradeNo");
                animationtexts.Abilitycooldown.text = texts.Abilitycooldown.text = PlayerPrefs.GetFloat("dashcooldown").ToString();
                break;
            case AbilityType.Shuriken:
                currUpgradeNo = PlayerPrefs.GetInt("shurikencurrUpgradeNo");
                animationtexts.Abilitycooldown.text = texts.Abilitycooldown.text = PlayerPrefs.GetFloat("shurikencooldown").ToString();
                break;
            case AbilityType.Invisibility:
                currUpgradeNo = PlayerPrefs.GetInt("invicurrUpgradeNo");
                animationtexts.Abilitycooldown.text = texts.Abilitycooldown.text = PlayerPrefs.GetFloat("invicooldown").ToString();
                animationtexts.Abilityduration.text = texts.Abilityduration.text = PlayerPrefs.GetFloat("inviduration").ToString();
                break;
            case AbilityType.shield:
                currUpgradeNo = PlayerPrefs.GetInt("shieldcurrUpgradeNo");
                animationtexts.Abilitycooldown.text = texts.Abilitycooldown.text = PlayerPrefs.GetFloat("shieldcooldown").ToString();
                animationtexts.Abilityduration.text = texts.Abilityduration.text = PlayerPrefs.GetFloat("shieldduration").ToString();
                break;

        }
        //cost
        texts.AbilityCost.text = currUpgradeNo < Cost.Length ? Cost[currUpgradeNo].ToString() : "MaxUpgraded";
        //upgradeno
        animationtexts.CurrNoOfUpgrade.text = texts.CurrNoOfUpgrade.text = (currUpgradeNo + 1).ToString();

    }
    public void Upgrade()
    {
        // Orb balance; written back only when an upgrade goes through.
        int temp = PlayerPrefs.GetInt("orbs");
        // At max level the index clamps to the last cost, so the not-enough trigger can still
        // fire. This check only plays feedback; each case re-checks level and orbs itself, e.g.
        // Cost {100, 200}, level 1, 150 orbs: the trigger fires and the case does nothing.
        if (temp < Cost[(currUpgradeNo < Cost.Length) ? currUpgradeNo : Cost.Length - 1])
        {
            anim.SetTrigger("notenoughorbs");
        }
        switch (abilitytype)
        {
            case AbilityType.Dash:
                // Order inside each case: orbs are paid and saved, the stat changes, the new level
                // is saved, then the animation plays and texts refresh. Dash cooldown drops by 1
                // per upgrade.
                if (currUpgradeNo < Cost.Length && temp >= Cost[currUpgradeNo])
                {
                    temp -= Cost[currUpgradeNo];
                    PlayerPrefs.SetInt("orbs", temp);
                    UpgradePref("dashcooldown", -1);

                    currUpgradeNo += 1;
                    PlayerPrefs.SetInt("dashcurrUpgradeNo", currUpgradeNo);
                    anim.SetTrigger("dashupgrade");
                    StartCoroutine(SetText(1.3f));
                    GoogleAnalyticsV4.instance.LogEvent("Upgrade dash", "Upgrade_level", "status", 1);
                }

                break;
            case AbilityType.Shuriken:
                if (currUpgradeNo < Cost.Length && temp >= Cost[currUpgradeNo])
                {
                    temp -= Cost[currUpgradeNo];
                    PlayerPrefs.SetInt("orbs", temp);
                    // Shuriken cooldown drops by 0.05 per upgrade.
                    UpgradePref("shurikencooldown", -0.05f);

                    currUpgradeNo += 1;
                    PlayerPrefs.SetInt("shurikencurrUpgradeNo", currUpgradeNo);
                    anim.SetTrigger("shurikenupgrade");
                    StartCoroutine(SetText(1.3f));
                    GoogleAnalyticsV4.instance.LogEvent("Upgrade shuriken", "Upgrade_level", "status", 1);
                }
                break;
            case AbilityType.Invisibility:
                if (currUpgradeNo < Cost.Length && temp >= Cost[currUpgradeNo])
                {
                    temp -= Cost[currUpgradeNo];
                    PlayerPrefs.SetInt("orbs", temp);
                    // Levels 0 to 3 only lower the cooldown, level 4 both lowers it and adds 0.25
                    // duration, level 5 onward only adds duration.
                    if (currUpgradeNo >= 4)
                    {
                        UpgradePref("inviduration", 0.25f);
                    }
                    if (currUpgradeNo < 5)
                        UpgradePref("invicooldown", -1f);

                    currUpgradeNo += 1;
                    PlayerPrefs.SetInt("invicurrUpgradeNo", currUpgradeNo);
                    anim.SetTrigger("invisibilityupgrade");
                    StartCoroutine(SetText(1.3f));
                    GoogleAnalyticsV4.instance.LogEvent("Upgrade invisibility", "Upgrade_level", "status", 1);
                }
                break;
            case AbilityType.shield:
                // Shield changes exactly one stat per upgrade: cooldown by -1 for levels 0 to 4,
                // duration by +0.5 from level 5.
                if (currUpgradeNo < Cost.Length && temp >= Cost[currUpgradeNo])
                {
                    temp -= Cost[currUpgradeNo];
                    PlayerPrefs.SetInt("orbs", temp);
                    //shield
                    if (currUpgradeNo >= 5)
                    {
                        UpgradePref("shieldduration", 0.5f);
                    }
                    if (currUpgradeNo < 5)
                        UpgradePref("shieldcooldown", -1f);

                    currUpgradeNo += 1;
                    PlayerPrefs.SetInt("shieldcurrUpgradeNo", currUpgradeNo);
                    anim.SetTrigger("shieldupgrade");
                    StartCoroutine(SetText(1.3f));
                    GoogleAnalyticsV4.instance.LogEvent("Upgrade shield", "Upgrade_level", "status", 1);
                }
                break;

        }
        // Runs on every call, whether or not orbs were spent.
        guimanager.instance.SetOrbTexts();
    }
    /// <summary>
    /// Adds no to the stored float and keeps the absolute value, so the result is never stored
    /// negative: 0.5 with -1 gives 0.5, and a missing key read as 0 with -1 stores 1.
    /// </summary>
    void UpgradePref(string prefname, float no)
    {
        float temp = PlayerPrefs.GetFloat(prefname);
        temp = Mathf.Abs(temp + no);
        PlayerPrefs.SetFloat(prefname, temp);
    }
}
/// <summary>
/// Serializable group of UI text references so the inspector can fill each set as one field.
/// </summary>
[System.Serializable]
public class Texts
{
    public Text AbilityCost;
    public Text MaxNoOfUpgrade;
    public Text CurrNoOfUpgrade;
    public Text Abilitycooldown;
    public Text Abilityduration;
}
