using UnityEngine;

/// <summary>
/// The player: the shield and dash states that kill zones, spears and triggers read, the camera's
/// target, and death.
/// </summary>
public class PlayerMove : MonoBehaviour
{
    public bool shield, isdash;

    void Start()
    {
        FindObjectOfType<CameraFollow>().player = transform;
    }
    /// <summary>
    /// Opens the game-over panel and shows an interstitial. The player's object is deactivated
    /// unless the caller destroys it itself.
    /// </summary>
    public void Death(bool destroyed)
    {
        guimanager.instance.panels.gameoverpanel.SetActive(true);
        adsmanager.instance.ShowAds();
        if (!destroyed)
        {
            gameObject.SetActive(false);
        }
    }
}
