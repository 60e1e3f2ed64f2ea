using UnityEngine;

/// <summary>
/// Tutorial steps show only the buttons the player has learnt so far.
/// </summary>
public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Shows or hides the buttons in this order; the last flag covers both invisibility and shield.
    /// </summary>
    public void SetButtonStates(bool leftarrow, bool rightarrow, bool jump, bool dashbtn, bool shurikenbtn, bool invishieldbtn)
    {
        Buttons btns = guimanager.instance.btns;
        btns.leftarrow.gameObject.SetActive(leftarrow);
        btns.rightarrow.gameObject.SetActive(rightarrow);
        btns.jump.gameObject.SetActive(jump);
        btns.dashbtn.gameObject.SetActive(dashbtn);
        btns.shurikenbtn.gameObject.SetActive(shurikenbtn);
        btns.invibtn.gameObject.SetActive(invishieldbtn);
        btns.shieldbtn.gameObject.SetActive(invishieldbtn);
    }
}
