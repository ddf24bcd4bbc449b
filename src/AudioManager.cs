using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource[] sounds;

    // Plays the sound whose object has the given name.
    public void Play(string name)
    {
        foreach (AudioSource sound in sounds)
        {
            if (sound.gameObject.name == name)
                sound.Play();
        }
    }
}
