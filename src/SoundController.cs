/*
 * Plays music and sound clips by name through a persistent singleton. Awake builds eight
 * AudioSource children per clip and stores them in static dictionaries keyed by lowercased clip
 * name; the static methods look sources up there, so they find nothing until an instance has
 * awakened. Sounds use the first idle source in their list, while music only ever uses the first
 * source. The isSoundOn and isMusicOn switches gate playback, and curMusicName remembers the track
 * to resume when music is switched back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Контроллер для проигрывания на сцене звуков.
// Позволяет одновременно играть до 8 клипов звука до звукового движка
public class SoundController : BaseObject
{
    /// <summary>
    /// Enum names pass through ToString and are lowercased, so each must match a clip name,
    /// ignoring case.
    /// </summary>
    public enum soundName
    {
        ach = 0,
        buttonclick
    }
    
    public enum musicName
    {
        mainTheme = 0,
        win,
        loose,
        menuTheme
    }
    
    public const int maxSourcesPerSound = 8;

    public static SoundController runtime;
    private static bool isSoundOn;
    private static bool isMusicOn;
    private static Dictionary<string, List<AudioSource>> soundDict = new Dictionary<string, List<AudioSource>>();
    private static Dictionary<string, List<AudioSource>> musicDict = new Dictionary<string, List<AudioSource>>();
    private static string curMusicName;

    // Звуки и музыка, что проигрываются при запуске сцены
    public AudioClip[] music;
    public AudioClip[] sound;

    void Awake()
    {
        // Any later copy destroys itself, leaving the first instance, which persists across scene
        // loads.
        if (runtime != null)
        {
            DestroyImmediate(gameObject);
            return;
        }

        runtime = this;
        DontDestroyOnLoad(gameObject);

        GameObject music = new GameObject("Music");
        GameObject sound = new GameObject("Sound");
        music.transform.parent = transform;
        sound.transform.parent = transform;
        // The dictionaries are static and outlive instances, so they are emptied before being
        // refilled.
        soundDict.Clear();
        musicDict.Clear();

        foreach (AudioClip clip in this.music)
        {
            AddNewClip(clip, music.transform, musicDict);
        }
        foreach (AudioClip clip in this.sound)
        {
            AddNewClip(clip, sound.transform, soundDict);
        }

        curMusicName = String.Empty;
        isSoundOn = true;
        isMusicOn = PlayerPrefManager.LoadIsMusic();
    }

    private void AddNewClip(AudioClip clip, Transform parent, Dictionary<string, List<AudioSource>> container)
    {
       
          List<AudioSource> sources = new List<AudioSource>();
            for (int i = 0; i < maxSourcesPerSound; i++)
            {
                GameObject go = new GameObject(clip.name + "_" + i);
                go.transform.parent = parent;
                AudioSource src = go.AddComponent<AudioSource>();
                src.clip = clip;
                src.playOnAwake = false;
                src.volume = 1.0f;
                src.loop = true;
                sources.Add(src);
            }
            // A clip whose lowercased name repeats replaces the earlier list in the dictionary.
            container[clip.name.ToLower()] = sources;
        
    }

    // Проигрывает указанный звук. В случае успешного запуска возвращается true
    public static bool SoundPlay(SoundController.soundName sName)
    {
        return SoundPlay(sName.ToString(), false);
    }

    // Проигрывается указанный звук, что задается его строковым именем
    public static bool SoundPlay(string sName, bool isLooped = false, bool withoutEqual = false)
    {
        if (!isSoundOn) return false;
        
        if (!soundDict.ContainsKey(sName.ToLower())) return false;
        
        // Refuses to start if a source of this sound is already playing.
        if (withoutEqual)
            foreach (AudioSource source in soundDict[sName.ToLower()])
                if (source != null)
                    if (source.isPlaying)
                        return false;

        // Starts the first idle source and sets its loop flag; if all eight are busy, nothing
        // plays and false is returned.
        foreach (AudioSource source in soundDict[sName.ToLower()])
        {
            if (!source.isPlaying)
            {
                source.Play();
                source.loop = isLooped;
                return true;
            }
        }
        return false;
    }

    public static bool SoundStop(string sName)
    {
        if (!isSoundOn) return false;

        if (!soundDict.ContainsKey(sName.ToLower())) return false;

        // Stops only the first playing source, one instance per call.
        foreach (AudioSource source in soundDict[sName.ToLower()])
        {
            if (source.isPlaying)
            {
                source.Stop();
                return true;
            }
        }
        return false;
    }
        
    // Запускается мелодия или трэк.
    public static void MusicPlay(SoundController.musicName mName)
    {
        MusicPlay(mName.ToString());
    }

    public static void MusicPlay(string mName, bool mustStopPrev = true)
    {
        // While music is off, only the name is stored, so MusicSwitch can start it when music is
        // turned back on.
        if (!isMusicOn)
        {
            curMusicName = mName.ToLower();
            return;
        }
        
        // Requesting the track that is already playing does not restart it.
        if (curMusicName == mName.ToLower() && 
            musicDict.ContainsKey(mName.ToLower()) &&
            musicDict[mName.ToLower()][0].isPlaying)
        {
            return;
        }
        
        if (curMusicName != String.Empty && mustStopPrev)
        {
            MusicStop(curMusicName);
        }
        
        // For an unknown name, the previous track has already been stopped here and curMusicName
        // keeps the old name.
        if (!musicDict.ContainsKey(mName.ToLower()))
        {
            return;
        }
        
        // Without stopping the previous track the clip plays once at half volume over it; a later
        // normal play sets full volume again.
        if (mustStopPrev)
        {
            curMusicName = mName.ToLower();
            musicDict[mName.ToLower()][0].loop = true;            
            musicDict[mName.ToLower()][0].volume = 1.0f;
        }
        
        if (!mustStopPrev)
        {
            musicDict[mName.ToLower()][0].loop = false;     
            musicDict[mName.ToLower()][0].volume = 0.5f;                   
        }
        
        
        // Music always uses source 0 of the clip's eight.
        musicDict[mName.ToLower()][0].Play();
    }

	static private Dictionary<int, string> _areaMusics = new Dictionary<int, string>();

	static SoundController() {
		initAreaMusics();
	}
	
	private static void initAreaMusics() {
		_areaMusics.Add(0, "forest");
		_areaMusics.Add(1, "cave");
		_areaMusics.Add(2, "ice");
		_areaMusics.Add(3, "water");
		_areaMusics.Add(4, "mystical");
	}
	
    public static void PlayLevelMusic()
    {
        // The area number is the key into _areaMusics; a value outside 0 to 4 makes the indexer
        // throw KeyNotFoundException.
        int curArea = WinMapAreaController.getArea(GlobalDataKeeper.runtime.selectedLevel.num);
        String sAreaSound = _areaMusics[curArea];
        MusicPlay(sAreaSound);
    }

    // Остановка трэка
    public static void MusicStop(SoundController.musicName mName)
    {
        if (!isMusicOn) return;
        MusicStop(mName.ToString());
    }

    public static void MusicStop(string mName)
    {
        if (!isMusicOn) return;
        if (!musicDict.ContainsKey(mName.ToLower())) return;
        musicDict[mName.ToLower()][0].Stop();
    }

    public static void MusicStop() {
        // Stops the remembered track, returning quietly if its name is unknown or its source is
        // gone.
        if (!isMusicOn || !musicDict.ContainsKey(curMusicName) || musicDict[curMusicName].Count == 0 || musicDict[curMusicName][0] == null) return;
        musicDict[curMusicName][0].Stop();
    }

    // Включение и выключение звукового сопровождения
    public static bool SoundSwitch {
        get { return isSoundOn; }
        set { isSoundOn = value;
              // Without an instance, only the flag changes; turning sound off stops every source,
              // while turning it on restarts nothing.
              if (runtime == null) return;

              if (!isSoundOn)
              {
                  foreach (List<AudioSource> list in soundDict.Values)
                      foreach (AudioSource source in list)
                          if (source != null)
                              source.Stop();
              }
        }
    }

    // Включение и выключение музыкального сопровождения
    public static bool MusicSwitch { get { return isMusicOn; }
        set {
            isMusicOn = value;
            if (runtime == null) return;
            
            if (!isMusicOn)
            {
                foreach (List<AudioSource> list in musicDict.Values)
                {
                    foreach (AudioSource source in list)
                        if (source != null && source.isPlaying)
                            source.Stop();
                }
                
            } else
            {
                // Resumes the remembered track; if curMusicName is still empty, MusicPlay finds no
                // clip and returns.
                MusicPlay(curMusicName);
            }
         
         }
    }
}
