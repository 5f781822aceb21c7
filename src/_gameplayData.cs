/*
 * Keeps game state in static fields mirrored into PlayerPrefs under matching keys.
 * _CheckPlayerPrefs runs first: with no IsFirstGame key it writes defaults, and in both cases
 * LoadAllData copies the keys into the fields. EnterGame then either reloads a round in progress
 * (IsGaming 1) or resets per-round values through LoadNewRound. The _Change methods write new
 * values to PlayerPrefs and, except the count methods, to the fields as well. The collection
 * arrays are stored as comma-joined strings of numbers.
 */
using UnityEngine;

public static class _gameplayData
{
    //当前游戏数值储存
    public static int _curDay;
    public static float _curTime;
    public static float _curScore;
    public static int _curSpirit;
    /// <summary>
    /// Per-spirit tally indexed spirit minus 1; it has no PlayerPrefs key, so it lasts only for the
    /// session, and LoadNewRound replaces it with zeros.
    /// </summary>
    public static int[] _curSpiritArray = new int[5];
    public static float _curTired;
    public static float _curJoy;
    public static float _curComfort;
    public static float _curHealth;
    public static int _curExerciseLv;
    public static int _curReadingLv;
    public static int _curBedroomLv;
    public static int _curLivingLv;
    public static int _curKitchenLv;
    public static float _curExerExp;
    public static float _curReadExp;
    public static float _curBedExp;
    public static float _curLivExp;
    public static float _curKitExp;
    /// <summary>
    /// LoadAllData fills these, but the _ChangeCur*Count methods update only PlayerPrefs, so these
    /// fields keep their old values until the next LoadAllData.
    /// </summary>
    public static int _curExerciseCount;
    public static int _curReadingCount;
    public static int _curBedroomCount;
    public static int _curLivingCount;
    public static int _curKitchenCount;

    /// <summary>
    /// LoadAllData reads these two; _ChangeMusicValue and _ChangeSoundValue assign and save them.
    /// </summary>
    public static float _musicValue;
    public static float _soundValue;
    /// <summary>
    /// Raised only by _ChangeGameRoundCount and reset to 0 by _SetAllDataDefault.
    /// </summary>
    public static int _gameRoundCount;

    //游戏时间线相关
    public static int _thisGameTitle;
    public static int _isFirstGame;
    public static int _isGaming;
    public static int _lastGameEnding;


    #region 检测游戏是否为第一次开始

    /// <summary>
    /// A missing IsFirstGame key is treated as a fresh install; otherwise the saved values are just
    /// loaded.
    /// </summary>
    public static void _CheckPlayerPrefs()
    {

        if (PlayerPrefs.HasKey("IsFirstGame"))
        {
            LoadAllData();
        }
        else
        {
            Debug.Log("欢迎来到传新游戏");
            // _SetAllDataDefault does not write IsGaming, so it is set to 0 here, which sends the
            // next EnterGame to LoadNewRound.
            PlayerPrefs.SetInt("IsGaming", 0);
            _SetAllDataDefault();
            LoadAllData();
        }

    }

    #endregion


    #region 检测是否有进行中游戏
    /// <summary>
    /// With IsGaming 1 the saved round is reloaded; otherwise both IsFirstGame branches start a new
    /// round through LoadNewRound, which sets IsGaming to 1.
    /// </summary>
    public static void EnterGame()
    {
        if (PlayerPrefs.GetInt("IsGaming") == 1)
        {
            LoadAllData();
            Debug.Log("读取完毕");
            if (PlayerPrefs.GetInt("IsFirstGame") == 1)
            {
            }
        }
        else
        {

            if (PlayerPrefs.GetInt("IsFirstGame") == 0)
            {
                LoadNewRound();//正常进行下一轮
            }
            else
            {
                LoadNewRound();//进行第一轮
            }
        }
    }
    #endregion

    #region 读取游戏主界面
    public static void _LoadStartScene()
    {

    }
    #endregion

    // 设置各种数据的标准数值
    public static void _SetAllDataDefault()
    {
        // Writes defaults for stats, levels, experience and settings, leaving the five count keys
        // and IsGaming untouched, and resets the collection arrays to 36 zeros before saving.
        // Fields are not filled here; callers follow with LoadAllData.
        PlayerPrefs.SetInt("CurDay", 0);
        PlayerPrefs.SetFloat("CurTime", 16f);
        PlayerPrefs.SetFloat("CurScore", 0f);
        PlayerPrefs.SetInt("CurSpirit", 1);
        PlayerPrefs.SetFloat("CurTired", 100f);
        PlayerPrefs.SetFloat("CurJoy", 0f);
        PlayerPrefs.SetFloat("CurComfort", 0f);
        PlayerPrefs.SetFloat("CurHealth", 0f);
        PlayerPrefs.SetInt("CurExerciseLv", 1);
        PlayerPrefs.SetInt("CurReadingLv",1);
        PlayerPrefs.SetInt("CurBedroomLv",1);
        PlayerPrefs.SetInt("CurLivingLv", 1);
        PlayerPrefs.SetInt("CurKitchenLv", 1);
        PlayerPrefs.SetFloat("CurExerExp", 0f);
        PlayerPrefs.SetFloat("CurReadExp",0f);
        PlayerPrefs.SetFloat("CurBedExp", 0f);
        PlayerPrefs.SetFloat("CurLivExp", 0f);
        PlayerPrefs.SetFloat("CurKitExp", 0f);
        PlayerPrefs.SetFloat("MusicValue", 0.6f);
        PlayerPrefs.SetFloat("SoundValue", 0.6f);
        PlayerPrefs.SetInt("GameRoundCount", 0);
        PlayerPrefs.SetInt("LastGameEnding", 0);
        PlayerPrefs.SetInt("ThisGameTitle", 0);
        // Creates the key whose presence later launches check.
        PlayerPrefs.SetInt("IsFirstGame", 1);
        InitCollData(true);
        PlayerPrefs.Save();

        Debug.Log("Set All Data Defalt Completed");
    }
    //开启新一轮的游戏数据重置
    private static void LoadNewRound()
    {
        // Resets only per-round state: day, time 16, score, spirit 1, tiredness 100, the other
        // three stats and the five counts. Levels, experience, settings and collections carry
        // over. IsGaming 1 lets a relaunch resume the round.
        PlayerPrefs.SetInt("CurDay", 0);
        PlayerPrefs.SetFloat("CurTime", 16f);
        PlayerPrefs.SetFloat("CurScore", 0f);
        PlayerPrefs.SetInt("CurSpirit", 1);
        // Reset in memory only, since the tally has no key.
        _curSpiritArray = new int[5];
        PlayerPrefs.SetFloat("CurTired", 100f);
        PlayerPrefs.SetFloat("CurJoy", 0f);
        PlayerPrefs.SetFloat("CurComfort", 0f);
        PlayerPrefs.SetFloat("CurHealth", 0f);
        PlayerPrefs.SetInt("CurExerciseCount", 0);
        PlayerPrefs.SetInt("CurReadingCount", 0);
        PlayerPrefs.SetInt("CurBedroomCount", 0);
        PlayerPrefs.SetInt("CurLivingCount", 0);
        PlayerPrefs.SetInt("CurKitchenCount", 0);
        PlayerPrefs.SetInt("IsGaming", 1);

        PlayerPrefs.Save();


        Debug.Log("New Round Begin");
        LoadAllData();
    }

    //读取数值到静态数据前置数据表
    public static void LoadAllData()
    {
        // Missing keys read as 0 or 0f, which is why the counts start at 0 after a fresh install.
        _curDay = PlayerPrefs.GetInt("CurDay");
        _curTime = PlayerPrefs.GetFloat("CurTime");
        _curScore = PlayerPrefs.GetFloat("CurScore");
        _curSpirit = PlayerPrefs.GetInt("CurSpirit");
        _curTired = PlayerPrefs.GetFloat("CurTired");
        _curJoy = PlayerPrefs.GetFloat("CurJoy");
        _curComfort = PlayerPrefs.GetFloat("CurComfort");
        _curHealth = PlayerPrefs.GetFloat("CurHealth");
        _curExerciseLv = PlayerPrefs.GetInt("CurExerciseLv");
        _curReadingLv = PlayerPrefs.GetInt("CurReadingLv");
        _curBedroomLv = PlayerPrefs.GetInt("CurBedroomLv");
        _curLivingLv= PlayerPrefs.GetInt("CurLivingLv");
        _curKitchenLv = PlayerPrefs.GetInt("CurKitchenLv");
        _curExerExp = PlayerPrefs.GetFloat("CurExerExp");
        _curReadExp = PlayerPrefs.GetFloat("CurReadExp");
        _curBedExp = PlayerPrefs.GetFloat("CurBedExp");
        _curLivExp = PlayerPrefs.GetFloat("CurLivExp");
        _curKitExp = PlayerPrefs.GetFloat("CurKitExp");
        _curExerciseCount = PlayerPrefs.GetInt("CurExerciseCount");
        _curReadingCount = PlayerPrefs.GetInt("CurReadingCount");
        _curBedroomCount = PlayerPrefs.GetInt("CurBedroomCount");
        _curLivingCount = PlayerPrefs.GetInt("CurLivingCount");
        _curKitchenCount = PlayerPrefs.GetInt("CurKitchenCount");
        _musicValue = PlayerPrefs.GetFloat("MusicValue");
        _soundValue = PlayerPrefs.GetFloat("SoundValue");
        _gameRoundCount = PlayerPrefs.GetInt("GameRoundCount");
        _lastGameEnding = PlayerPrefs.GetInt("LastGameEnding");
        _thisGameTitle = PlayerPrefs.GetInt("ThisGameTitle");
        _isFirstGame = PlayerPrefs.GetInt("IsFirstGame");
        _isGaming = PlayerPrefs.GetInt("IsGaming");
        // false keeps the saved collection arrays unless none has been saved yet.
        InitCollData(false);
        Debug.Log("All Data Loaded");
    }

    public static string[] _collectArray;
    public static string[] _collectEquieArray;

    public static int _haveNewColl;
    /// <summary>
    /// 初始化收集数据
    /// </summary>
    /// <param name="reset">是否重制数据</param>
    public static void InitCollData(bool reset) {
        // GetString returns an empty string for a missing key, so an empty collectArray means
        // nothing is saved.
        string savearray = PlayerPrefs.GetString("collectArray");
        string equiearray = PlayerPrefs.GetString("collectEquieArray");
        // With reset, or with nothing saved, both arrays become 36 "0" entries saved as "0,0,…,0",
        // and the haveNewColl key is set to 0. The _haveNewColl field is not changed in this
        // branch, and only collectArray's emptiness is checked.
        if (savearray.Length == 0||reset)
        {
            string[] collarray = new string[36];
            string[] equiecollarray = new string[36];
            for (int i=0;i<collarray.Length;i++) {
                equiecollarray[i] = "0";
                collarray[i] = "0";
            }
            Debug.Log(collarray);

         
            string savecollstr = string.Join(",", collarray);
            string saveequiestr = string.Join(",", equiecollarray);

            _collectEquieArray = equiecollarray;
            _collectArray = collarray;
            Debug.Log(savecollstr);
            PlayerPrefs.SetString("collectArray",savecollstr);
            PlayerPrefs.SetString("collectEquieArray", saveequiestr);
            PlayerPrefs.SetInt("haveNewColl",0);
        }
        else
        {
            // Split gives one entry per comma-separated value, so the arrays keep whatever length
            // was saved.
            _collectEquieArray = equiearray.Split(',');
            _collectArray = savearray.Split(',');
            _haveNewColl = PlayerPrefs.GetInt("haveNewColl");
        }
    }


    #region 对应各游戏数值设置

    /// <summary>
    /// Declared as an extension, so it can also be called as day._ChangeCurDay(); the same holds
    /// for _ChangeCurTime.
    /// </summary>
    public static void _ChangeCurDay(this int day)
    {
        _curDay = day;
        PlayerPrefs.SetInt("CurDay", _curDay);
        PlayerPrefs.Save();
    }

    public static void _ChangeCurTime(this float time)
    {
        _curTime = time;
        PlayerPrefs.SetFloat("CurTime", _curTime);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds scr instead of replacing the score: a score of 10 plus 2.5f gives 12.5.
    /// </summary>
    public static void _ChangeCurScore(float scr)
    {   
        Debug.Log("score" + _curScore+" chang "+scr);
        _curScore = scr+ _curScore;
        PlayerPrefs.SetFloat("CurScore", _curScore);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Spirits 1 to 5 map to indices 0 to 4, and other values throw IndexOutOfRangeException. The
    /// key is set but not saved here, so it reaches disk with the next PlayerPrefs.Save.
    /// </summary>
    public static void _CountCurSpirit(int spr)
    {
        Debug.Log(_curSpiritArray);
        _curSpiritArray[spr - 1] ++;
        _curSpirit = spr;
        PlayerPrefs.SetInt("CurSpirit",_curSpirit);
       
    }

    public static void _ChangeCurTired(float tir)
    {
        _curTired = tir;
        PlayerPrefs.SetFloat("CurTired", _curTired);
        PlayerPrefs.Save();
    }

    public static void _ChangeCurJoy(float joy)
    {
        _curJoy = joy;
        PlayerPrefs.SetFloat("CurJoy", _curJoy);
        PlayerPrefs.Save();
    }

    public static void _ChangeCurComfort(float comf)
    {
        _curComfort = comf;
        PlayerPrefs.SetFloat("CurComfort", _curComfort);
        PlayerPrefs.Save();
    }

    public static void _ChangeCurHealth(float heal)
    {
        _curHealth = heal;
        PlayerPrefs.SetFloat("CurHealth", _curHealth);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Caps the level at 5, so a request for 7 stores 5, with no lower bound. Experience is stored
    /// as given, and the other four level setters follow the same pattern.
    /// </summary>
    public static void _ChangeCurExercisLv(int exer, float exp)
    {
        if (exer > 5)
            exer = 5;


        _curExerciseLv = exer;
        PlayerPrefs.SetInt("CurExerciseLv", _curExerciseLv); _curExerExp = exp;
        PlayerPrefs.SetFloat("CurExerExp", _curExerExp);


        PlayerPrefs.Save();
    }

    public static void _ChangeCurReadingLv(int read,float exp)
    {
        if (read > 5)
            read = 5;
        _curReadingLv = read;
        PlayerPrefs.SetInt("CurReadingLv", _curReadingLv); _curReadExp = exp;
        PlayerPrefs.SetFloat("CurReadExp", _curReadExp);
        PlayerPrefs.Save();
    }

    public static void _ChangeCurBedroomLv(int bed, float exp)
    {
        if (bed > 5)
            bed = 5;

        _curBedroomLv = bed;
        PlayerPrefs.SetInt("CurBedroomLv", _curBedroomLv);
        _curBedExp = exp;
        PlayerPrefs.SetFloat("CurBedExp", _curBedExp);
        PlayerPrefs.Save();
    }

    public static void _ChangeCurLivingLv(int liv,float exp)
    {
        if (liv > 5)
            liv = 5;

        _curLivingLv = liv;
        PlayerPrefs.SetInt("CurLivingLv", _curLivingLv);
        _curLivExp = exp;
        PlayerPrefs.SetFloat("CurLivExp", _curLivExp);
        
        PlayerPrefs.Save();
    }

    public static void _ChangeCurKitchenLv(int kit,float exp)
    {
        if (kit > 5)
            kit = 5;

        _curKitchenLv = kit;
        PlayerPrefs.SetInt("CurKitchenLv", _curKitchenLv);
        _curKitExp = exp;
        PlayerPrefs.SetFloat("CurKitExp", _curKitExp);
      
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds count to the value stored in PlayerPrefs, not to the field: a stored 3 plus 2 gives 5.
    /// The other four count methods do the same with their own keys.
    /// </summary>
    public static void _ChangeCurExercisCount(int count)
    {
        int holdval;
        holdval = PlayerPrefs.GetInt("CurExerciseCount");

        holdval += count;

        PlayerPrefs.SetInt("CurExerciseCount",holdval);
        PlayerPrefs.Save();
    }
   
    public static void _ChangeCurReadingCount(int count)
    {
        int holdval;
        holdval = PlayerPrefs.GetInt("CurReadingCount"); 
        
        holdval += count;
        
        PlayerPrefs.SetInt("CurReadingCount",holdval);
        PlayerPrefs.Save();
    }
    public static void _ChangeCurBedroomCount(int count)
    {

        int holdval;
        holdval = PlayerPrefs.GetInt("CurBedroomCount");

        holdval += count;

        PlayerPrefs.SetInt("CurBedroomCount", holdval);
        PlayerPrefs.Save();
    }
    public static void _ChangeCurLivingCount(int count)
    {

        int holdval;
        holdval = PlayerPrefs.GetInt("CurLivingCount");

        holdval += count;

        PlayerPrefs.SetInt("CurLivingCount", holdval);
        PlayerPrefs.Save();
    }
    public static void _ChangeCurKitchenCount(int count)
    {

        int holdval;
        holdval = PlayerPrefs.GetInt("CurKitchenCount");

        holdval += count;

        PlayerPrefs.SetInt("CurKitchenCount", holdval);
        PlayerPrefs.Save();
    }


    public static void _ChangeMusicValue(float msc)
    {
        _musicValue = msc;
        PlayerPrefs.SetFloat("MusicValue", _musicValue);
        PlayerPrefs.Save();
    }

    public static void _ChangeSoundValue(float snd)
    {
        _soundValue = snd;
        PlayerPrefs.SetFloat("SoundValue", _soundValue);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Counts up from the field, so the field must be loaded first; otherwise it starts from the
    /// static default of 0.
    /// </summary>
    public static void _ChangeGameRoundCount()
    {
        _gameRoundCount = _gameRoundCount + 1;
        PlayerPrefs.SetInt("GameRoundCount", _gameRoundCount);
        PlayerPrefs.Save();
    }


    public static void _ChangeLastGameEnding(int end)
    {

        _lastGameEnding = end;

        PlayerPrefs.SetInt("LastGameEnding", _lastGameEnding);
        PlayerPrefs.Save();
    }

    public static void _ChangeThisGameTitle(int ttl)
    {

        _thisGameTitle = ttl;

        PlayerPrefs.SetInt("ThisGameTitle", _thisGameTitle);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Setting this to a value other than 1 changes what EnterGame reads, but _CheckPlayerPrefs
    /// checks only that the key exists.
    /// </summary>
    public static void _ChangeIsFirstGame(int isFirst) {
        _isFirstGame = isFirst;
        PlayerPrefs.SetInt("IsFirstGame",_isFirstGame);
        PlayerPrefs.Save();
    }

    public static void _ChangeIsGaming(int inGame) {
        _isGaming = inGame;
        PlayerPrefs.SetInt("IsGaming",_isGaming);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Flag saved under haveNewColl; InitCollData reads it back when a saved collection exists.
    /// </summary>
    public static void _ChangeHaveNewColl(int havenew) {

        _haveNewColl = havenew;

        PlayerPrefs.SetInt("haveNewColl",_haveNewColl);
        PlayerPrefs.Save();
    }
    #endregion
    /// <summary>
    /// Saves only collectArray; SaveEquieColl saves the equipped array.
    /// </summary>
    public static void SaveColl()
    {


        string savecollstr = string.Join(",",_collectArray);
        PlayerPrefs.SetString("collectArray",savecollstr);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Parses entry collid, adds collcount and stores the result back as text, so "4" plus 3
    /// becomes "7". The whole array is then rejoined and saved, and collid must be within the
    /// array.
    /// </summary>
    public static void addCollNum(int collid,int collcount)
    {
        int holdval;
        holdval = int.Parse(_collectArray[collid]);

        holdval += collcount;

        _collectArray[collid] = holdval.ToString();
        string savecollstr = string.Join(",", _collectArray);
        PlayerPrefs.SetString("collectArray",savecollstr);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Toggles one entry: "1" becomes "0", and any other value becomes "1".
    /// </summary>
    public static void SaveEquieColl(int collid)
    {
        if (_collectEquieArray[collid] == "1") {
            _collectEquieArray[collid] = "0";
        } else
        {

            _collectEquieArray[collid] = "1";
        }


        string savecollstr = string.Join(",",_collectEquieArray  );
        PlayerPrefs.SetString("collectEquieArray", savecollstr);
        PlayerPrefs.Save();
    }


}
