using UnityEngine;

/// <summary>
/// On the level's root object: the level and world being played, the orbs collected in it, and its
/// waves, started one after another by the wave stops.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static int levelno, worldno;
    public int orbsCollected;
    public GameObject[] waves;
    int currwave;

    public void StartWaves()
    {
        waves[currwave].SetActive(true);
        currwave += 1;
    }
    /// <summary>
    /// Ends the level: the last wave starts, the orbs collected are added to the saved orbs and the
    /// complete panel opens.
    /// </summary>
    public void MoveToFinalWaves()
    {
        waves[waves.Length - 1].SetActive(true);
        PlayerPrefs.SetInt("orbs", PlayerPrefs.GetInt("orbs") + orbsCollected);
        guimanager.instance.panels.completepanel.SetActive(true);
    }
}
