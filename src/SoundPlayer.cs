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
    
    public void PlaySound(int tag)
    {
		// An out-of-range index is ignored instead of throwing.
		if(tag<0 || tag>=sound.Length)
		{
			return;
		}
        audio.PlayOneShot(sound[tag], 1);
    }
}
