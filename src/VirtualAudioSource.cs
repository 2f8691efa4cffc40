using UnityEngine;

public class VirtualAudioSource : MonoBehaviour
{
    public AudioClip clip;

    // plays the clip once through the AudioSource beside this one
    public void Play()
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
