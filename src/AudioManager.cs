using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]

public class AudioManager : MonoBehaviour {

    private static AudioManager _audioManager;
    AudioSource RightClickAudio, WrongClickAudio,GameOverSource, BtnClickSource;
    AudioClip rightClickClip, wrongClickClip, gameOverClip, btnClickClip;
    public Sprite soundON,soundOFF;
    public Button soundBtn;

    /// <summary>
    /// When the field is null, a new GameObject carrying this component is created and kept in
    /// the field, so later calls return the same one.
    /// </summary>
    public static AudioManager _AudioManager
    {
        get
        {
            if (_audioManager == null)
            {
                GameObject obj = new GameObject("AudioManager");
                _audioManager = obj.AddComponent<AudioManager>();
            }
            return AudioManager._audioManager;
        }
        set
        {
            AudioManager._audioManager = value;
        }
    }

    void Awake()
    {
        // A missing key defaults to 1, so sound starts on; values other than 0 or 1 leave volume
        // and sprite unchanged. A manager made by _AudioManager has no button to update.
        switch (PlayerPrefs.GetInt("IsSoundOn", 1))
        {
            case 0:
                AudioListener.volume = 0;
                if (soundBtn != null) soundBtn.GetComponent<Image>().sprite = soundOFF;
                break;
            case 1:
                AudioListener.volume = 1;
                if (soundBtn != null) soundBtn.GetComponent<Image>().sprite = soundON;
                break;
        }
    }

    void Start()
    {

    }

    public void TurnSoundOnOff()
    {
        // Muting goes through AudioListener.volume, so it also silences the AudioSource the sounds
        // play on.
        switch (PlayerPrefs.GetInt("IsSoundOn", 1))
        {
            case 0:
                PlayerPrefs.SetInt("IsSoundOn", 1);
                AudioListener.volume = 1;
                soundBtn.GetComponent<Image>().sprite = soundON;
                break;
            case 1:
                PlayerPrefs.SetInt("IsSoundOn", 0);
                AudioListener.volume = 0;
                soundBtn.GetComponent<Image>().sprite = soundOFF;
                break;
        }
    }

    public void RightClickSound()
    {
        // Every sound plays on the AudioSource that RequireComponent puts on this GameObject; the
        // clip must sit under a Resources/Audio folder, or Load gives null.
        RightClickAudio = GetComponent<AudioSource>();
        rightClickClip = Resources.Load("Audio/Beep8") as AudioClip;
        RightClickAudio.clip = rightClickClip;
        RightClickAudio.PlayOneShot(rightClickClip);
    }

    public void WrongClickSound()
    {
        WrongClickAudio = GetComponent<AudioSource>();
        wrongClickClip = Resources.Load("Audio/Shut_Down2") as AudioClip;
        WrongClickAudio.clip = wrongClickClip;
        WrongClickAudio.PlayOneShot(wrongClickClip);
    }

    public void GameOverSound()
    {
        GameOverSource = GetComponent<AudioSource>();
        gameOverClip = Resources.Load("Audio/Sparkle-sound-effect") as AudioClip;
        GameOverSource.clip = gameOverClip;
        GameOverSource.PlayOneShot(gameOverClip);
    }

    public void BtnClick()
    {
        BtnClickSource = GetComponent<AudioSource>();
        btnClickClip = Resources.Load("Audio/ButtonClick") as AudioClip;
        BtnClickSource.clip = btnClickClip;
        BtnClickSource.PlayOneShot(btnClickClip);
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
