using UnityEngine;

public class AudioController : MonoBehaviour
{
    AudioSource audioSource;
    // Use this for initialization
    void Awake()
    {
        // iki oyun acilmasi durumunda nolmasi gerekiyor.
        int audioObjectNum = FindObjectsOfType<AudioController>().Length;
        // The count includes an instance kept from an earlier scene, so a scene's own copy
        // destroys itself and only one music player remains.
        if(audioObjectNum > 1)
        {
            Destroy(gameObject); //second one is destroying.
            
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    // Use this for initialization
	void Start ()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
	}
}
