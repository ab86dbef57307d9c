/*
 * Holds the sound and music volume. On wake it loads both values from PlayerPrefs, defaulting to
 * 1, into the sliders. Every frame it copies the slider values back into the fields and the saved
 * preferences.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
	static SettingsManager instance;
	public static SettingsManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType<SettingsManager>();
			}
			
			return instance;
		}
	}

    [Header("GUI")]
    public Slider soundSlider;
    public Slider musicSlider;

    [Header("Sounds")]
    public AudioSource[] soundEffects;
    public AudioSource music;
    

    public float soundVolume = 1;

    public float musicVolume = 1; 

    void Awake()
    {

        LoadPlayerPrefs();
    }

    // Update is called once per frame
    void Update()
    {
        soundVolume = soundSlider.value;
        musicVolume = musicSlider.value;

        // Writing every frame keeps the saved values equal to the sliders without needing change
        // callbacks.
        PlayerPrefs.SetFloat("soundVolume", soundVolume);
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
    }

    void LoadPlayerPrefs()
    {
        soundVolume = PlayerPrefs.GetFloat("soundVolume", 1);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1);

        soundSlider.value = soundVolume;
        musicSlider.value = musicVolume;
    }
}
