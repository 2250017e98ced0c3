/*
 * Plays or stops the attached AudioSource from the saved "Music" flag (1 on, the default; 0 off),
 * shows it on an optional toggle and saves each toggle change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicEngine : MonoBehaviour {
    
    public Toggle musicToggle;
	// Use this for initialization
	void Start () {
        bool isMusicOn = PlayerPrefs.GetInt("Music", 1) == 1;

		if (musicToggle) {
		    // Set before the listener is added, so the initial value doesn't call SwitchMusic.
		    musicToggle.isOn = isMusicOn;

		    musicToggle.onValueChanged.AddListener (b => {
		      	SwitchMusic (b);  
		    });
		}

        if (isMusicOn) {
            GetComponent<AudioSource>().Play();
        }

    }
	
    public void SwitchMusic(bool b) {
        PlayerPrefs.SetInt("Music", b ? 1 : 0);

        if (b) {
            GetComponent<AudioSource>().Play();
        } else {
            GetComponent<AudioSource>().Stop();
        }
    }
}
