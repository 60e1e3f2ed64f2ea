using UnityEngine;

/// <summary>
/// Serializable so the menu's audio sources can be assigned in the Inspector.
/// </summary>
[System.Serializable]
public class SoundButtons
{
    public AudioSource menusound;
}
