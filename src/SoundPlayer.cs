/*
 * Plays one clip from the sound array by index through the attached AudioSource; an index outside
 * the array is ignored.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    private AudioSource audio;
    public AudioClip[] sound;
    
    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
    }
    
    public void PlaySound(int index)
    {
		if(index<0 || index>=sound.Length)
		{
			return;
		}
        audio.PlayOneShot(sound[index], 1);
    }
}
