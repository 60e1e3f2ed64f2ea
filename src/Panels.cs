/*
 * Serializable holder of panel GameObject references, assignable together through the Unity
 * Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Panels
{
    public GameObject gameoverpanel, gameplaypanel, completepanel, menupanel, dailyGiftPanel;
    public GameObject levelselection, rateuspnl;
}
