/*
 * Sends requests to the game's server as coroutines and keeps the reply arrays for the rest of the
 * game to read. DoRequest builds the query from ServerURL, the method name and extra arguments,
 * waits on WWW, and parses the JSON into an Array whose first element must be 0. A logon reply and
 * a story reply each replace their own set of arrays. Then the method name goes to the UI
 * manager's ProcNet, and an accepted story reply with battle data starts the battle on the base
 * object.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;
using Array = UnityScript.Lang.Array;

// The player's data as the server sends it and the requests that fetch it.
[Serializable()]
public class PackNet : MonoBehaviour
{
    public string ServerURL = "";

    public Array PersonDataArr;
    public Array SaveArr;
    public Array SaveCmdStat;
    public Array InfoArr;
    public Array CardArr;
    public Array SkillArr;
    public Array RecordArr;
    public Array FlagArr;
    public Array BattleArr;
    public Array RewardArr;

    public bool OnRequest = false;
    // 0 none, 1 the last reply was unreadable or refused, 2 the server could not be reached.
    public int ErrorStat = 0;
    public PackStatEnum PackStat;

    public NL2DBaseUIManager UIManager;
    public @base GameBase;

    public void Start()
    {
        if(UIManager == null)
            UIManager = GameObject.Find("Data Logic Root").GetComponent<NL2DBaseUIManager>();
        if(GameBase == null)
            GameBase = GameObject.Find("base").GetComponent<@base>();
    }

    public IEnumerator DoLogon()
    {
        yield return StartCoroutine(DoRequest(@base.SERVER_METHOD_LOGON, string.Empty));
    }

    // film asks for the story clip before the battle (the fight UI plays it).
    public IEnumerator DoStoryFight(int target, int map, bool sweep, bool film)
    {
        UIManager.OnBattleFilm = film;
        yield return StartCoroutine(DoRequest(@base.SERVER_METHOD_STORY, "&target=" + target + "&map=" + map + "&sweep=" + (sweep ? 1 : 0)));
    }

    // Sends every set user flag in one request; the server keeps exactly those.
    public void SaveFlag()
    {
        string flags = string.Empty;
        // FlagArr is set only by a logon reply, so this needs one first. Zero flags are skipped:
        // [0,3,0,1] sends "1:3,3:1".
        for(int i = 0; i < FlagArr.length; i++)
            if(Convert.ToInt32(FlagArr[i]) != 0)
                flags += (flags.Length > 0 ? "," : string.Empty) + i + ":" + FlagArr[i];
        StartCoroutine(DoRequest(@base.SERVER_METHOD_SAVEFLAG, "&flags=" + flags));
    }

    // The state of the last request; with storyCheck a story reply that refuses the fight counts as an error.
    public PackStatEnum GetPackStat(bool storyCheck)
    {
        // SaveCmdStat comes only from a story reply. A negative first element means the server
        // refused the fight.
        if(storyCheck && PackStat == PackStatEnum.PACK_STAT_SUCCESS && Convert.ToInt32(SaveCmdStat[0]) < 0)
            return PackStatEnum.PACK_STAT_ERROR;
        return PackStat;
    }

    IEnumerator DoRequest(string method, string args)
    {
        // These are set before the wait, so anything polling sees the request as pending until the
        // reply arrives.
        OnRequest = true;
        PackStat = PackStatEnum.PACK_STAT_WAIT;
        WWW www = new WWW(ServerURL + "?method=" + method + args);
        yield return www;
        OnRequest = false;

        Array reply = null;
        // A transport failure stores nothing, so the earlier arrays stay as they were.
        if(!string.IsNullOrEmpty(www.error))
            ErrorStat = 2;
        else
        {
            try
            {
                reply = ResManager.ProcessJsonToArray(JsonMapper.ToObject(www.text));
            }
            catch(JsonException)
            {
            }
            // [0, …] gives 0; [3, …], an empty reply or JSON that failed to parse gives 1.
            ErrorStat = (reply == null || reply.length < 1 || Convert.ToInt32(reply[0]) != 0) ? 1 : 0;
        }
        if(ErrorStat != 0)
        {
            PackStat = PackStatEnum.PACK_STAT_ERROR;
            yield break;
        }

        if(method == @base.SERVER_METHOD_LOGON)
        {
            PersonDataArr = reply[1] as Array;
            SaveArr = reply[2] as Array;
            InfoArr = reply[3] as Array;
            CardArr = reply[4] as Array;
            SkillArr = reply[5] as Array;
            RecordArr = reply[6] as Array;
            FlagArr = reply[7] as Array;
        }
        else if(method == @base.SERVER_METHOD_STORY)
        {
            SaveCmdStat = reply[1] as Array;
            PersonDataArr = reply[2] as Array;
            SaveArr = reply[3] as Array;
            RecordArr = reply[4] as Array;
            BattleArr = reply[5] as Array;
            RewardArr = reply[6] as Array;
            CardArr = reply[7] as Array;
        }
        // Success is set before ProcNet runs, so code polling during ProcNet already sees it.
        PackStat = PackStatEnum.PACK_STAT_SUCCESS;

        UIManager.ProcNet(method);
        // The battle starts only when the fight was accepted and the reply holds battle data.
        if(method == @base.SERVER_METHOD_STORY && Convert.ToInt32(SaveCmdStat[0]) >= 0 && BattleArr.length > 0)
            GameBase.StartCoroutine(GameBase.EnterBattle());
    }
}
