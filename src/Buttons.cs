/*
 * Bundles serializable button, image and sprite references so a component holding this class can
 * assign them together in the Unity Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Buttons
{
    public Button invibtn, dashbtn, shieldbtn, shurikenbtn, jump, leftarrow, rightarrow;
    public Button gamecompletemenubtn;
    public Image abilityselectbtn;
    public Image abilityUpgrade;
    public Image abilityPurchase;
    public Sprite dashsprite, invisprite, shieldsprite;
}
