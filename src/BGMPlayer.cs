/*
 * Plays the one main music clip on a looping audio source and sets that source's volume.
 */
using UnityEngine;

public class BGMPlayer : MonoBehaviour
{
    [SerializeField]
    AudioSource _source;

    [SerializeField]
    AudioClip _mainBGM;

    public void PlayMainBGM()
    {
        _source.clip = _mainBGM;
        _source.loop = true;
        _source.Play();
    }

    // 0이면 음소거.
    public void SetVolumeSize(float n)
    {
        _source.volume = n;
    }
}
