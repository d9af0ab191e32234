using UnityEngine;
using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

[Serializable()]
public class @base : MonoBehaviour
{
    // Method names of the server requests; PackNet hands each reply to the manager's ProcNet with one of them.
    public const string SERVER_METHOD_LOGON = "logon";
    public const string SERVER_METHOD_CHANGEPOSCARD = "changeposcard";
    public const string SERVER_METHOD_LEVELUPCARD = "levelupcard";
    public const string SERVER_METHOD_LEVELUPSKILL = "levelupskill";
    public const string SERVER_METHOD_CHANGEPOSSKILL = "changeposskill";
    public const string SERVER_METHOD_STORY = "story";
    public const string SERVER_METHOD_BATTLE = "battle";
    public const string SERVER_METHOD_SAVEFLAG = "saveflag";

    public GameMode BaseMode = GameMode.PLAYER2DALL;
    public bool GUIActive = true;
    public bool GUIInit = true;
    // The battle data comes whole from the server, so the battle's score is the server's.
    public bool AllServerMode = true;
    public int score = 0;

    public BattleCore battle;
    public StoryCore story = new StoryCore();
    public GameObject StartObject;

    public NL2DBaseUIManager UIManager;
    public PackNet PlayerNet;

    bool OnLogon = false;
    bool OnBattle = false;

    public void Start()
    {
        if(UIManager == null)
            UIManager = GameObject.Find("Data Logic Root").GetComponent<NL2DBaseUIManager>();
        if(PlayerNet == null)
            PlayerNet = GameObject.Find("data").GetComponent<PackNet>();
        if(battle == null)
            battle = GameObject.Find("Battle").GetComponent<BattleCore>();
    }

    public void Update()
    {
        // Logon goes out once, as soon as every panel of the manager is initialised.
        if(!OnLogon && UIManager.CheckInited())
        {
            OnLogon = true;
            StartCoroutine(PlayerNet.DoLogon());
        }
    }

    public int CheckLastError()
    {
        if(PlayerNet.OnRequest)
            return 0;
        return PlayerNet.ErrorStat > 0 ? PlayerNet.ErrorStat : -1;
    }

    public bool CheckBattleStat()
    {
        return OnBattle;
    }

    public void ShowStart(bool show)
    {
        if(StartObject)
            StartObject.SetActive(show);
    }

    public void UIInitDone()
    {
        GUIInit = false;
    }

    // Started by PackNet after a good story reply that carries a battle. The board is built first: the battle state (and
    // with it the manager's scene switch, whose fight UI releases the battle's start pause) begins after that.
    public IEnumerator EnterBattle()
    {
        UIManager.OnBattleEndFreshFunc = UIManager.ProcBattleEndUI;
        yield return StartCoroutine(battle.StartBattle(OnBattleBack));
        OnBattle = true;
    }

    void OnBattleBack(Array arr)
    {
        StartCoroutine(EndBattle());
    }

    IEnumerator EndBattle()
    {
        yield return StartCoroutine(story.ShowBonus());
        // The fight UI plays the closing film on its next tick after the bonus; the battle state ends after it.
        yield return new WaitForSeconds(story.FilmCheckTime);
        while(UIManager.FilmUI.NowFilmData != null)
            yield return null;
        OnBattle = false;
    }

    // The battle data of the last story reply, in the layout BattleCore reads: the turn lists are copied, since
    // BattleCore consumes them, and the summary's win flag, when there is a summary, becomes a bool.
    public Array PrepareData()
    {
        Array src = PlayerNet.BattleArr;
        Array turns = new Array();
        Array srcTurns = src[1] as Array;
        for(int i = 0; i < srcTurns.length; i++)
            turns.push(CopyArray(srcTurns[i] as Array));
        if(src.length < 3) return new Array(src[0], turns);
        Array summary = CopyArray(src[2] as Array);
        summary[0] = Convert.ToInt32(summary[0]) != 0;
        return new Array(src[0], turns, summary);
    }

    static Array CopyArray(Array arr)
    {
        Array copy = new Array();
        for(int i = 0; i < arr.length; i++)
            copy.push(arr[i]);
        return copy;
    }

    // BattleCore's result goes to the manager for the battle-end screens.
    public void ProcessStat()
    {
        UIManager.OnBattleWin = battle.ResultWin;
    }
}
