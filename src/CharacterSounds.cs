using UnityEngine;

/// <summary>
/// Sits on the SoundManager object beside its AudioSource. A skin's sound is the clip named after
/// the skin; skins without one keep the default clip (its name contains "new orb").
/// </summary>
public class CharacterSounds : MonoBehaviour
{
    public AudioClip[] CharacterClips = new AudioClip[0];
    private AudioClip DefaultClip;

    void Awake()
    {
        DefaultClip = GetComponent<AudioSource>().clip;
    }

    public void SetCharacterSound()
    {
        string skinName = SSManager.Instance.GetActiveSkinName();
        AudioClip clip = System.Array.Find(CharacterClips, item => item.name == skinName);
        GetComponent<AudioSource>().clip = clip != null ? clip : DefaultClip;
    }

    public void PlayCharacterSound()
    {
        GetComponent<AudioSource>().Play();
    }
}
