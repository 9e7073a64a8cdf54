/*
 * Keeps one music player alive across scene loads. The first instance survives every load. Any
 * later copy stops the survivor, restarts it at half volume and then destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class MusicManager : MonoBehaviour {

	public static MusicManager Instance;

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Instance.Stop();
            Instance.SetVolume();
            Instance.Play();
            Destroy(this.gameObject);
        }
    }

    public void Play()
    {
		SetVolume();
		GetComponent<AudioSource>().Play();
	}

	public void FadeOut() {
		// Fades to silence over two seconds. Play or SetVolume brings the volume back to 0.5.
		GetComponent<AudioSource> ().DOFade(0f, 2f);
	}

	public void Stop() {
		GetComponent<AudioSource> ().Stop ();
	}

	public void SetVolume() {
		GetComponent<AudioSource> ().volume = 0.5f;
	}

}
