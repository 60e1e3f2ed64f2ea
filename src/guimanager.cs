using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-wide UI holder that the other scripts reach through instance: the shared one-shot audio
/// source, the menu sounds, the buttons, the panels and the orb labels.
/// </summary>
public class guimanager : MonoBehaviour
{
    public static guimanager instance;
    public AudioSource OneShotAudioSource;
    public SoundButtons soundbuttons;
    public Buttons btns;
    public Panels panels;
    public bool istutorial;
    public Text[] orbtexts;

    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Writes the saved orbs into every orb label.
    /// </summary>
    public void SetOrbTexts()
    {
        foreach (Text orbtext in orbtexts)
        {
            orbtext.text = PlayerPrefs.GetInt("orbs").ToString();
        }
    }
}
