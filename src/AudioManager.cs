/*
 * Plays the game's audio through one looping music source and a pool of five one-shot sound
 * sources, all added to a given GameObject by LoadAudio, which also loads twelve clips from
 * Resources. PlayMusic and PlaySound check the enable flags before playing, MusicEnable stops or
 * starts the music at once, and FreeAudio stops every source and unloads the clips. FreeAudio uses
 * the sources created by LoadAudio, so it must come after it.
 */
using UnityEngine;


public class AudioManager : MonoBehaviour {

    private AudioSource musicSource;
    /// <summary>
    /// Pool of one-shot sources, so up to five sounds can overlap; a sixth request while all are
    /// busy is dropped.
    /// </summary>
    private AudioSource[] soundSource = new AudioSource[5];
    /// <summary>
    /// Index in this array matches the SOUND_ constants 0 to 11, and LoadAudio fills allClip in the
    /// same order.
    /// </summary>
    private string[] clipName = new string[]{"clickbutton", "append", "clickmenu", "replace", "clearline", "changecolor", "leftmove", "getcoins", "cubefall", "gameover", "coins", "result"};
    private AudioClip[] allClip = new AudioClip[12];

    public static int SOUND_BUTTON = 0;
    public static int SOUND_APPEND = 1;
    public static int SOUND_MENU = 2;
    public static int SOUND_REPLACE = 3;
    public static int SOUND_CLEARLINE = 4;
    public static int SOUND_CHANGECOLOR = 5;
    public static int SOUND_LEFTMOVE = 6;
    public static int SOUND_GETCOINS = 7;
    public static int SOUND_CUBEFALL = 8;
    public static int SOUND_GAMEOVER = 9;
    public static int SOUND_COINS = 10;
    public static int SOUND_RESULT = 11;
    public static int SOUND_VOICE1 = 12;
    public static int SOUND_VOICE2 = 13;
    public static int SOUND_VOICE3 = 14;

    public bool isSoundEnable;
    public bool isMusicEnable = true;

	// Use this for initialization
	void Start () 
    {
        // isSoundEnable has no initializer, so sounds stay off until Start runs.
        isSoundEnable = true;
        isMusicEnable = true;
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    /// <summary>
    /// Loads the audio to memory.
    /// </summary>
    public void LoadAudio(bool load, GameObject go)
    {
        musicSource = go.AddComponent<AudioSource>();
        musicSource.volume = 1f;
        musicSource.loop = true;
        musicSource.clip = (AudioClip)Resources.Load("Audio/music", typeof(AudioClip));

        for(int i=0;i<soundSource.Length;i++)
        {
            soundSource[i] = go.AddComponent<AudioSource>();
            soundSource[i].volume = 1f;
            soundSource[i].loop = false;
        }

        for(int i=0;i<clipName.Length;i++)
        {
            // Each clip loads from "Audio/" plus its name, e.g. index 1 loads "Audio/append".
            allClip[i] = (AudioClip)Resources.Load("Audio/"+clipName[i], typeof(AudioClip));
        }
    }

    /// <summary>
    /// Frees the audio to Memory.
    /// </summary>
    public void FreeAudio()
    {
        musicSource.Stop();
        for(int i=0;i<soundSource.Length;i++)
        {
            soundSource[i].Stop();

        }
        Resources.UnloadAsset(musicSource.clip);

        for(int i=0;i<allClip.Length;i++)
        {
            Resources.UnloadAsset(allClip[i]);
        }
    }

    public void SoundEnable(bool ok)
    {
        isSoundEnable = ok;
    }

    public void MusicEnable(bool ok)
    {
        isMusicEnable = ok;
        // Turning music off stops it at once and turning it on restarts it, so PlayMusic need not
        // be called again.
        if(!ok)
        {
            if(musicSource != null && musicSource.isPlaying)
            {
                musicSource.Stop();
            }
        }
        else
        {
            if(musicSource != null && !musicSource.isPlaying)
            {
                musicSource.Play();
            }
        }
    }

    public void PlayMusic()
    {
        if(!isMusicEnable)
        {
            return;
        }

        if(musicSource != null && musicSource.clip != null)
        {
            musicSource.Play();
        }
    }

    public void PlaySound(int type)
    {
        if(!isSoundEnable)
        {
            return;
        }

        // Uses the first idle source; e.g. PlaySound(SOUND_CLEARLINE) puts the "clearline" clip on
        // it and stops searching.
        for(int i=0;i<soundSource.Length;i++)
        {
            if(soundSource[i] != null && !soundSource[i].isPlaying)
            {
                soundSource[i].clip = allClip[type];
                soundSource[i].Play();
                break;
            }
        }
    }
}
