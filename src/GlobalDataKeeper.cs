/*
 * Keeps the player's progress and currencies for the whole run on one scene object that survives
 * scene loads. Awake claims the singleton slot, prepares the update folders and initialises the
 * service handlers. Start then waits for the level update download, builds the level list with
 * Load and migrates old preference keys, before the launch callback picks the first scene. Setters
 * raise their change event only when the value differs, and they raise it before the backing field
 * changes. Every value lives in PlayerPrefs: Load reads it back, Save writes all of it, and Update
 * refills energy as time passes.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using System.IO;

using Prime31;
using ICSharpCode.SharpZipLib.Zip;
using com.daltarix.madagascar.flurry;
using com.daltarix.madagascar.charboost;
using com.daltarix.madagascar.tapjoy;
using com.daltarix.madagascar.scores;

public class GlobalDataKeeper : MonoBehaviour  
{
    /// <summary>
    /// Handlers get the new value; the old one is still in the backing field while they run.
    /// </summary>
    public delegate void StringValueChanged (string newValue);
    public delegate void IntValueChanged(int newValue);
    public delegate void LevelInfoValueChanged(LevelInfo newValue);

    public event StringValueChanged event_playerNameChanged;
    public event IntValueChanged event_bananasChanged;
    public event IntValueChanged event_gemsChanged;
    public event IntValueChanged event_energyChanged;
    public event LevelInfoValueChanged event_lastPlayedLevelChanged;
    public event LevelInfoValueChanged event_levelToPlayChanged;
    public event LevelInfoValueChanged event_selectedLevelChanged;

    /// <summary>
    /// Load fills this with exactly OverallConsts.CountLevels entries. Entry i holds level number i
    /// + 1 and uses preference keys built from i.
    /// </summary>
    public List<LevelInfo> levels;

    //player data
    private string _playerName;
    /// <summary>
    /// Both requests in checkLevelsUpdates use this field; the zip request replaces the version
    /// request.
    /// </summary>
    private WWW downloader;
    protected string m_playerAvatarUrl;
    protected string C_PLAYERAVATAR_KEY = "playerAvatarUrl";
    public string playerAvatarUrl { get { return m_playerAvatarUrl; } set { m_playerAvatarUrl = value; } }
    public Texture playerAvatar;
    /// <summary>
    /// lounchGame uses this to skip the splash menu for logged-in players.
    /// </summary>
    public bool isSignedIn { get {return FB.IsLoggedIn;} }

    public Dictionary<string, Texture2D> friendsAvatars = new Dictionary<string, Texture2D>();

    public List<PlayerDescription> m_friends;

    public bool isAlertOn = true;
    private int _bananas;
    private int _gems;
    private int _energy;

    private LevelInfo _lastPlayedLevel;
    private LevelInfo _levelToPlay;
    private LevelInfo _selectedLevel;
    public int availableKeys = 0;

    public GlobalGoalsController globalGoalsController = null;

    public static int selectedIsland = 1;
    public static bool fromLevel = false;
    public static bool fromRestart = false;
    public static bool newLevelOpened = false;
    public static bool haveToPlayLevel = false;
    public static int numToPlayLevel = 1;

    //energy fields for calculating
    public DateTime time_lastEnergyGain;
    /// <summary>
    /// One energy point comes back per 60 minutes; refreshEnergyCount divides the elapsed whole
    /// seconds by this span.
    /// </summary>
    public TimeSpan time_energyRecharge = new TimeSpan(0,60,0);
    /// <summary>
    /// Load sets this after it reads the timestamp. Until then refreshEnergyCount does nothing and
    /// Save leaves the stored timestamp alone.
    /// </summary>
    public bool lastEnergyGainInit = false;

    //levels update
    public string updatesLink;
    public string versionLink;
    public string updatesDirectory; 
    public string updatesZipFilePath;

    public string playerName 
    { 
        get {return _playerName;}
        set 
        {
            // The event fires before the field changes and only when a handler is attached, so
            // assigning the same name raises nothing.
            if (_playerName != value && event_playerNameChanged != null )
            {
                event_playerNameChanged(value);
            }
            _playerName = value;
        }
    }
    public int bananas 
    { 
        get 
        {
            return _bananas;
        }
        set 
        {
            if (_bananas != value && event_bananasChanged != null)
            {
                event_bananasChanged(value);
            }
            _bananas = value;
        }
    }
    public int gems
    { 
        get 
        {
            return _gems;
        }
        set 
        {
            // Negative values become zero before the comparison, so setting -3 stores and reports
            // 0.
            value = Mathf.Max(value, 0);
            if (_gems != value && event_gemsChanged != null)
            {
                event_gemsChanged(value);
            }
            _gems = value;
        }
    }
    public int energy 
    { 
        get 
        {
            return _energy;
        }
        set 
        {
            // Values from -1 up are accepted and capped at 5, so 7 becomes 5. Anything below -1 is
            // logged and the stored energy stays as it was.
            if (value >= -1)
            {
                value = Mathf.Min(value, 5);
                if (_energy != value && event_energyChanged != null)
                {
                    event_energyChanged(value);
                }
                _energy = value;
            }
            else
            {
                Debug.LogError("energy sub >= 2: " + value);
            }
        }
    }
    
		/// <summary>
		/// One flag drives both sound and music; the getter reads only the sound switch.
		/// </summary>
		public bool isSoundOn 
		{ 
			get
			{
				return SoundController.SoundSwitch;
			}
			set
			{
				SoundController.SoundSwitch = value;
				SoundController.MusicSwitch = value;
			}
    }

    public LevelInfo lastPlayedLevel 
    { 
        get 
        {
            return _lastPlayedLevel;
        }
        set
        {
            if (_lastPlayedLevel != value && event_lastPlayedLevelChanged != null)
            {
                event_lastPlayedLevelChanged(value);
            }
            _lastPlayedLevel = value;
        }
    }
    public LevelInfo levelToPlay 
    { 
        get 
        {
            return _levelToPlay;
        } 
        set 
        {
            if (_levelToPlay != value && event_levelToPlayChanged != null)
            {
                event_levelToPlayChanged(value);
            }
            _levelToPlay = value;
        }
    }
    public LevelInfo selectedLevel 
    { 
        get 
        {
            return _selectedLevel;
        } 
        set 
        {
            if (_selectedLevel != value && event_selectedLevelChanged != null)
            {
                event_selectedLevelChanged(value);
            }
            _selectedLevel = value;
        }
    }

    // Для singelton
    public static GlobalDataKeeper runtime = null;

    /// <summary>
    /// A second instance destroys its own object at once and returns before any setup, so only the
    /// first instance initialises the services and folders. That instance is kept across scene
    /// loads.
    /// </summary>
    void Awake() 
    {
        if (runtime != null)
        {
            // Уничтожение при попытке создать вторую копию
            DestroyImmediate(this.gameObject);
            return;
        }
        else
        {
            runtime = this;
            // не уничтожать при загрузке сцены
            DontDestroyOnLoad(this.gameObject);
        }

        // This is set once, on the surviving instance, before the handler init calls below.
        Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");

        TapjoyHandler.Instance.init();
        FlurryHandler.Instance.init();
        InterstitialHandler.Instance.init();
        CommonController.Instance.init();
        CheckerGameLink.Instance.init();

        DaltarixController.Instance.init();
        DaltarixController.Instance.StartAnaliticsService();

        //levels update
        updatesLink = "http://bs.levelserver.example/v1/levels/levels.zip";
        versionLink = "http://bs.levelserver.example/api/v1/levelsversion";
    
        // Unpacked level XML lives under persistent data; the downloaded zip goes to a separate
        // folder.
        updatesDirectory = Application.persistentDataPath + @"/LevelsXml/";
        updatesZipFilePath = Application.persistentDataPath + @"/zip/levels.zip";
       
        if (!Directory.Exists(updatesDirectory))
        { 
            Directory.CreateDirectory(updatesDirectory);
        }
        else
        {
            // Every file in the level folder that is not .xml is removed at each start. A file
            // that cannot be deleted stays in place, and startup carries on.
            foreach (var filePath in Directory.GetFiles(updatesDirectory))
            {
                if (Path.GetExtension(filePath) != ".xml")
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (SystemException)
                    {
    
                    }
                }
            }
        }

        // checkLevelsUpdates writes the download into this folder, so the folder has to exist
        // first.
        if (!Directory.Exists(Application.persistentDataPath + @"/zip/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + @"/zip/");
        }
    }

    //first init! 
    IEnumerator Start () 
    {
        ParticleReferantial.fictiveCreate();
        yield return new WaitForSeconds(0.6f);
        // Load runs only after the update coroutine has ended, whether it succeeded or not, so it
        // reads any freshly unpacked XML. PlayerPrefsCorrection needs the levelToPlay and
        // lastPlayedLevel that Load sets.
        yield return StartCoroutine(checkLevelsUpdates());
        Load();
        PlayerPrefsCorrection();

        FlurryHandler.Instance.EventStartGame();

        // The launch callback is attached before the handler's init, so it is already in place
        // whenever loading ends.
        FacebookHandler.Instance._EndLoading += lounchGame;
        FacebookHandler.Instance.init();
    }
    
    void Update()
    {
        // refreshEnergyCount runs every frame but returns early until Load has run.
        refreshEnergyCount();
    }

    /// <summary>
    /// The Conditional attribute drops calls to this method unless the DEVELOPMENT symbol is
    /// defined. A ReleaseLevelServer preference key selects the release links; without it the dev
    /// links are used.
    /// </summary>
    [System.Diagnostics.ConditionalAttribute("DEVELOPMENT")]
    private void setUpGameServer() 
    {
        if (PlayerPrefs.HasKey("ReleaseLevelServer"))
        {
            //release
            updatesLink = "http://bs.levelserver.example/v1/levels/levels.zip";
            versionLink = "http://bs.levelserver.example/api/v1/levelsversion";
        }
        else
        {
            updatesLink = "http://devbs.levelserver.example/v1/levels/levels.zip";
            versionLink = "http://devbs.levelserver.example/api/v1/levelsversion";
        }
    }

    private void lounchGame() 
    {
        // Players with a saved level or a login skip the splash menu. Everyone else gets it once,
        // and it receives loadingGameSceen to call when it is done.
        if (PlayerPrefs.HasKey("levelToPlay") || isSignedIn)
        {
            loadingGameSceen();
            return;
        }

        if (!PopUpManager.Instance.isOpen("SplashMenu"))
        {
            var sendEventArg = new PopUpSplashMenuShowEventArgs();
            sendEventArg.popUpAnimation = PopUpEventArgs.PopUpAnimation.None;
            sendEventArg.turnShadow = false;
            sendEventArg.loadingGameSceen = loadingGameSceen;
            PopUpManager.Instance.Open("SplashMenu", sendEventArg);
        }
    }

    private void loadingGameSceen()
    {
        // Level 5 and up opens the map; lower levels go straight into play. For example,
        // levelToPlay.num 3 selects level 3 and loads the game scene. Multi-touch is turned off in
        // both cases.
        if (levelToPlay.num >= 5)
        {
            loadLevel(OverallConsts.SceneMap);
        }
        else
        {
            selectedLevel = levelToPlay;
            loadLevel(OverallConsts.SceneGame);
        }
        Input.multiTouchEnabled = false;
    }

    IEnumerator checkLevelsUpdates()
    {
        Debug.Log("GDK::checkLevelsUpdates()");
        Debug.Log("updates directory: " + updatesDirectory);

        //check levels update
        downloader = new WWW(versionLink);
        // On an error the coroutine stops and leaves the stored version and the existing XML files
        // untouched.
        yield return downloader;
        if (!string.IsNullOrEmpty(downloader.error))
        {   
            Debug.Log("error downloading version");
            yield break;
        }

        var versionInfo = (Dictionary<string, object>)downloader.text.dictionaryFromJson();
        // The response must be a JSON object with a version field. A stored version of -1 means
        // none has been saved yet. Both values are only logged; the zip request that follows does
        // not depend on them.
        int avaialbeVersion = int.Parse(versionInfo["version"].ToString());
        int currentVersion = PlayerPrefs.GetInt("levelsVersion", -1);

        Debug.Log(string.Format("available version: {0}; current version: {1}",
                                avaialbeVersion,
                                currentVersion));

        //download levels
        downloader = new WWW(updatesLink);
        yield return downloader;
        if (!string.IsNullOrEmpty(downloader.error))
        {   
            Debug.Log("error downloading updates");
            yield break;
        }
        // The archive is written to disk in full, then unpacked from that file.
        File.WriteAllBytes(updatesZipFilePath, downloader.bytes);

        unpackLevelsZip();

        // The version is recorded only after unpacking has finished; the re-read value is logged.
        PlayerPrefs.SetInt("levelsVersion", avaialbeVersion);
        PlayerPrefs.Save();
        currentVersion = PlayerPrefs.GetInt("levelsVersion", -1);

        Debug.Log(string.Format("available version: {0}; current version: {1}",
                                avaialbeVersion,
                                currentVersion));

    }

    private void unpackLevelsZip()
    {
        ZipInputStream zipStream = new ZipInputStream(File.OpenRead(updatesZipFilePath));
        ZipEntry theEntry;
        // A trailing separator is added so the prefix test below cannot match a sibling folder
        // whose name only begins with the same text.
        string baseDirectory = Path.GetFullPath(updatesDirectory);
        if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
            !baseDirectory.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            baseDirectory += Path.DirectorySeparatorChar;
        }
        while ((theEntry = zipStream.GetNextEntry()) != null)
        {
            string fileName = Path.GetFileName(theEntry.Name);

            // Directory entries have no file name and are skipped.
            if (fileName == string.Empty) 
                continue;

            // Names become the Level_N form whether or not they had an underscore: level_12.xml
            // turns into Level_12.xml, then Level12.xml, then Level_12.xml, and Level12.xml
            // likewise ends as Level_12.xml. The replacements act on the whole entry path, not
            // just the file name.
            string resultFileName = theEntry.Name;
            resultFileName = resultFileName.Replace("level", "Level");
            resultFileName = resultFileName.Replace("_", string.Empty);
            resultFileName = resultFileName.Replace("Level", "Level_");

            // Entries whose resolved path lands outside the updates folder, for example through
            // ../ segments, are skipped.
            string targetPath = Path.GetFullPath(updatesDirectory + resultFileName);
            if (!targetPath.StartsWith(baseDirectory, StringComparison.Ordinal))
                continue;

            using (FileStream streamWriter = File.Create(targetPath))
            {
                int size = 2048;
                byte[] data = new byte[2048];
                while (true)
                {
                    // The entry is copied in chunks of up to 2048 bytes; Read returns 0 at the end
                    // of the current entry, which ends the copy.
                    size = zipStream.Read(data, 0, data.Length);
                    if (size > 0) 
                    {
                        streamWriter.Write(data, 0, size);
                    } 
                    else 
                    {
                        break;
                    }
                }
            }
        }
        zipStream.Close();
    }

    /// <summary>
    /// The load runs as a coroutine on this object, and the object survives the load, so the
    /// polling loop keeps going across the scene switch.
    /// </summary>
    public void loadLevel(string levelName, bool showPanel = true)
    {
        StartCoroutine(loadLevelWithPanel(levelName, showPanel));
    }

    private IEnumerator loadLevelWithPanel(string levelName, bool showPanel = true)
    {
        if (showPanel)
        {
            showLoadingPanel();
            // The popup gets half a second before the load starts.
            yield return new WaitForSeconds(0.5f);
        }

        AsyncOperation loading = Application.LoadLevelAsync(levelName);
		
		while(!loading.isDone)
		{
			// Polls once a frame until the load completes.
			yield return true;
		}
    }

    /// <summary>
    /// Opens the Bubbling popup over a black shadow at alpha 180; hideLoadingPanel closes the same
    /// popup by name.
    /// </summary>
    public void showLoadingPanel()
    {
        var sendEventArg = new PopUpShowEventArgs();
        sendEventArg.popUpAnimation = PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha;

        sendEventArg.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;
		sendEventArg.colorShadow = new Color32(0, 0, 0, 180);

        PopUpManager.Instance.Open("Bubbling", sendEventArg);
    }
    public void hideLoadingPanel()
    {
        var sendEventArg = new PopUpHideEventArgs();
        sendEventArg.popUpAnimation = PopUpEventArgs.PopUpAnimation.IncScaleWithAlpha;
        sendEventArg.shadowAnimation = PopUpEventArgs.ShadowAnimation.Alpha;

        PopUpManager.Instance.Close("Bubbling", sendEventArg);
    }

    #region levelManager
    public void Load()
    {
        // The list is rebuilt from scratch, so calling Load again discards any in-memory changes
        // that have not been saved.
        levels = new List<LevelInfo>();

        int countLV = Common.getXMLLevelsCount();
        // At most CountLevels XML definitions are used.
        if (countLV > OverallConsts.CountLevels)
        {
            countLV = OverallConsts.CountLevels;
        }

        bonusControll.addFirstStartingBonus();

        int guidedLevel = Mathf.Min(PlayerPrefs.GetInt("levelToPlay", 1), OverallConsts.CountLevels);
        int lPlayedLevelNum = Mathf.Min(PlayerPrefs.GetInt("lastPlayedLevel", 1), OverallConsts.CountLevels);

        for (int i = 0; i < OverallConsts.CountLevels; i++)
        {
            // Slots past the last XML level reuse that level's definition. With 3 XML levels,
            // levels 3, 4 and up all read XML level 3.
            int indForLevel = i < countLV ? i : countLV - 1;

            LevelInfo curLevel = new LevelInfo();
            curLevel.num = i + 1;
            curLevel.buyedBoosts = new List<Boost>();
            // Preference keys use the 0-based index while num is 1-based; Save writes the same
            // keys.
            curLevel.gainedStars = PlayerPrefs.GetInt("Level_" + i + "_stars", 0);
            curLevel.playerHighScore = PlayerPrefs.GetInt("Level_" + i + "_playerHighscore", 0);
            curLevel.scoreBoard = new List<HighscoreEntry>();
            curLevel.staticInfo = Common.getLevelInfoFromXML(indForLevel + 1);
            
            for (int j = 0; j < 10; j++)
            {
                HighscoreEntry he = new HighscoreEntry();
                he.playerName = "NPC " + (j + 1);
                // Default rivals start at 1.5 times the third star threshold and lose a fifth of
                // that per place. With a threshold of 1000, places 0 to 9 score 1500, 1200, 900
                // and so on down to -1200. Stored names and scores override these defaults.
                he.score = (int)(curLevel.staticInfo.stars[2].nedeedPoints * 1.5f * (1.0f - j / 5f));
                // These keys have no underscore before highscore and must stay exactly the same as
                // the ones Save writes.
                he.playerName = PlayerPrefs.GetString("Level_" + i +
                                                       "highscore_" + j + "_name", he.playerName);
                he.score = PlayerPrefs.GetInt("Level_" + i +
                                               "highscore_" + j + "_score", he.score);
                curLevel.scoreBoard.Add(he);
            }

            levels.Add(curLevel);
        }

        // Saved level numbers are 1-based and were capped at CountLevels above, so subtracting one
        // indexes the list directly.
        lastPlayedLevel = levels[lPlayedLevelNum-1];
        levelToPlay = levels[guidedLevel-1];

        // A new goals controller is created on every Load.
        globalGoalsController = new GlobalGoalsController();
        globalGoalsController.init();

        // Assigning through the properties fires the change events and applies the gem and energy
        // limits to stored values.
        bananas = PlayerPrefs.GetInt("bananas", 0);
        gems = PlayerPrefs.GetInt("gems", 0);
        energy = PlayerPrefs.GetInt("energy", 5);
        playerName = PlayerPrefs.GetString("PlayerName", "Player");
        isSoundOn = PlayerPrefsX.GetBool("isSoundOn", true);
        isAlertOn = PlayerPrefsX.GetBool("isAlertOn", true);
        availableKeys = PlayerPrefs.GetInt("availableKeys", 0);
        m_playerAvatarUrl = PlayerPrefs.GetString(C_PLAYERAVATAR_KEY);
        string line = PlayerPrefs.GetString("time_lastEnergyGain", string.Empty);

        // A missing timestamp starts the recharge clock now; Save writes an empty one when energy
        // is full.
        if (line == string.Empty)
        {
            time_lastEnergyGain = DateTime.Now;
        }
        else
        {
            time_lastEnergyGain = DateTime.Parse(line);
        }
        lastEnergyGainInit = true;
    }

    public void addPlayerHighscore(int lvlNum, int score)
    {
        // lvlNum is 1-based; only the upper bound is checked here.
        if (lvlNum > levels.Count)
        {
            Debug.LogError("Error addPlayerHighscore: " + lvlNum + "not correct");
            return;
        }

        addPlayerHighscore(levels[lvlNum - 1], score);
    }

    public void addPlayerHighscore(LevelInfo lvl, int score)
    {
        // A score that does not beat the player's own best changes nothing, but Save still runs.
        if (score > lvl.playerHighScore)
        {
            int prevPos = -1;

            // Keeps the last row that carries the player's name; -1 means the player is not on the
            // board.
            for(int i = 0; i < lvl.scoreBoard.Count; i++) 
            {
                if(lvl.scoreBoard[i].playerName == GlobalDataKeeper.runtime.playerName) 
                {
                    prevPos = i;
                }
            }

            // вставляем на свое место
            for (int i = 0; i < 10; i++)
            {
                if (score > lvl.scoreBoard[i].score)
                {
                    // The player goes in at the first row with a lower score. The insert pushes
                    // later rows down one, so an earlier player row found at prevPos now sits at
                    // prevPos + 1. Example: with 1500, 1200 and 900 (the player), a new best of
                    // 1300 goes in at 1, and the old row, now at 3, is removed.
                    lvl.scoreBoard.Insert(i, new HighscoreEntry()
                    {
                        playerName = playerName,
                        score = score
                    });

                    // удаляем на прошлом месте
                    if(prevPos != -1) 
                    {
                        lvl.scoreBoard.RemoveAt(prevPos+1);
                    }
                    // удаляем последний
                    else 
                    {
                        // With no earlier player row the board now has eleven entries, so the last
                        // one is dropped to keep ten.
                        lvl.scoreBoard.RemoveAt(lvl.scoreBoard.Count - 1);
                    }

                    break;
                }
            }

            // The personal best is updated even when the score beats none of the ten rows.
            lvl.playerHighScore = score;
        }

        Save();
    }
    #endregion

    private void refreshEnergyCount()
    {
        // Energy does not change in the preloader scene or before Load has read the saved
        // timestamp.
        if (Application.loadedLevelName == OverallConsts.ScenePreloader || !lastEnergyGainInit)
        {
            return;
        }

        DateTime currentTime = DateTime.Now;
        TimeSpan timeBetweenEnergyGainAndCurrent = currentTime.Subtract(time_lastEnergyGain);

        // A timestamp in the future, for instance after the device clock is set back, restarts the
        // clock from now.
        if (timeBetweenEnergyGainAndCurrent.CompareTo(TimeSpan.Zero) < 0)
        {
            time_lastEnergyGain = DateTime.Now;
            timeBetweenEnergyGainAndCurrent = TimeSpan.Zero;
        }
        
        if (energy != 5 && timeBetweenEnergyGainAndCurrent.TotalSeconds >= time_energyRecharge.TotalSeconds)
        {
            // This counts whole recharge periods elapsed, capped by the room left below 5.
            // Example: energy 2 with 130 minutes elapsed gives 7800 / 3600 = 2 points, so energy
            // becomes 4. The timestamp moves forward 120 minutes, and the remaining 10 minutes
            // count toward the next point.
            int energyToAdd = (int)timeBetweenEnergyGainAndCurrent.TotalSeconds / (int)time_energyRecharge.TotalSeconds;
            energyToAdd = Math.Min(5 - energy, energyToAdd);

            if (energyToAdd < 0)
            {
                energyToAdd = 0; 
                time_lastEnergyGain = DateTime.Now;
                return;
            }

            energy += energyToAdd;

            for (int i = 0; i < energyToAdd; i++)
            {
                time_lastEnergyGain = time_lastEnergyGain.Add(time_energyRecharge);
            }
        }

        // While energy is full, the timestamp follows the current time, so the next point is due a
        // full period after energy first drops.
        if (energy == 5)
        {
            time_lastEnergyGain = DateTime.Now;
        }
    }

    public void Save() 
    {
        // Expects Load to have filled levels with ten-row boards and set lastPlayedLevel and
        // levelToPlay.
        for (int i = 0; i < levels.Count; i++)
        {
            LevelInfo lvl = levels[i];
            PlayerPrefs.SetInt("Level_" + i + "_stars", lvl.gainedStars);
            PlayerPrefs.SetInt("Level_" + i + "_playerHighscore", lvl.playerHighScore);

            for (int j = 0; j < 10; j++)
            {
                PlayerPrefs.SetString("Level_" + i + "highscore_" + j + "_name", lvl.scoreBoard[j].playerName);
                PlayerPrefs.SetInt("Level_" + i + "highscore_" + j + "_score", lvl.scoreBoard[j].score);
            }
        }

        PlayerPrefs.SetInt("lastPlayedLevel", lastPlayedLevel.num);
        PlayerPrefs.SetInt("levelToPlay", levelToPlay.num);
        PlayerPrefs.SetInt("bananas", bananas);
        PlayerPrefs.SetInt("gems", gems);
        PlayerPrefs.SetInt("energy", energy);
        PlayerPrefsX.SetBool("isSoundOn", isSoundOn);
        PlayerPrefsX.SetBool("isAlertOn", isAlertOn);
        PlayerPrefs.SetInt("availableKeys", availableKeys);
        PlayerPrefs.SetString(C_PLAYERAVATAR_KEY, m_playerAvatarUrl);

        // The timestamp is written only once Load has initialised it. Full energy writes an empty
        // value, so the next Load starts the clock from now; otherwise the ToString text is what
        // DateTime.Parse reads back in Load.
        if ( lastEnergyGainInit )
        {
            if (energy != 5)
            {
                PlayerPrefs.SetString("time_lastEnergyGain", time_lastEnergyGain.ToString());
            }
            else 
            {
                PlayerPrefs.SetString("time_lastEnergyGain", string.Empty);
            }
        } 
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Moves the older per-pack flags into single keys that hold a level number. Each pack flag is
    /// deleted whatever its value. If any was set, the level key is raised to levelToPlay.num but
    /// never lowered. After the first run the old keys are gone and this does nothing.
    /// </summary>
    private void PlayerPrefsCorrection()
    {
        int indexWithKey = -1;
        for (int i = 1; i <= OverallConsts.CountLevels / OverallConsts.CountLevelsInPack; i++)
        { 
            string key = "lemur_head_animation_showed_" + i;
            int value = PlayerPrefs.GetInt(key, 0);
            if (value != 0)
            {
                indexWithKey = i;
            }
            PlayerPrefs.DeleteKey(key);
        }

        //sett the same value for level
        if (indexWithKey != -1)
        {
            string key = "lemur_head_animation_showed_onLevel";
            int valueShowedFor = PlayerPrefs.GetInt(key, 0);
            int valueFromPrefs = levelToPlay.num;
            if (valueFromPrefs > valueShowedFor)
            {
                PlayerPrefs.SetInt(key, valueFromPrefs);
            }
        }

        indexWithKey = -1;
        // Same migration for the saved island: a non-zero curIsland raises the island key to
        // lastPlayedLevel.num.
        string keyIsland = "curIsland";
        int valueIsland = PlayerPrefs.GetInt(keyIsland, 0);
        if (valueIsland != 0)
        {
            indexWithKey = valueIsland;
        }
        PlayerPrefs.DeleteKey(keyIsland);

        //sett the same value for level
        if (indexWithKey != -1)
        {

            string key = "lemur_head_Island_onLevel";
            int valueShowedFor = PlayerPrefs.GetInt(key, 0);
            int valueFromPrefs = lastPlayedLevel.num;

            if (valueFromPrefs > valueShowedFor)
            {
                PlayerPrefs.SetInt(key, valueFromPrefs);
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Progress is also written when the application quits.
    /// </summary>
    void OnApplicationQuit() 
    {
        Save();
    }
}
