/*
 * Runs a scripted card battle in a Unity scene from precomputed data. BattleDataInit finds the
 * managers, map and template card and fixes the board positions 1 to 12. PrepareBattleObject
 * clones one card object per position and wave from the data the game base object supplies, and
 * StartBattle resets state and leaves the battle paused. Once unpaused, the TimeUpdate coroutine
 * calls DoUpdate every 0.2 seconds, and after a start delay DoUpdate calls ProcTurn, which starts
 * ProcAction whenever no action is running. ProcessAction replays each action as animations,
 * bullets, effects, numbers and HP changes, with _OnAction as the lock shared by these coroutines
 * and _BattleStat tracking the phase until ProcResult clears the board and hands control back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class BattleCore : MonoBehaviour {
	
	/// <summary>
	/// Every cloned card, keyed by its object name, which is the card base name plus position and
	/// wave (for example BattleCard3_2); GetBattleCardObject rebuilds such names to find cards, and
	/// the addType 2 swap in InvokeCard rewrites entries under exchanged names.
	/// </summary>
	public Dictionary<string,GameObject> CardPosDict = new Dictionary<string,GameObject>();
	
	/// <summary>
	/// Looked up by GameBaseObjectName in BattleDataInit; its transform's local scale multiplies
	/// board positions, card scales and bullet scales, and it supplies the battle data and the
	/// end-of-battle hooks.
	/// </summary>
	public @base GameBaseClass = null;
	
	/// <summary>
	/// When set, cards whose skill uses a front action also trigger the front show, and a final
	/// cast plays a voice through it.
	/// </summary>
	public AudioManager AudioMgr = null;
	
    /// <summary>
    /// When true, the camera is put into BattleMode at preparation and StoryMode at the end, and
    /// ProcResult clears the board only after that switch.
    /// </summary>
    public bool UseCameraMoveBattle = false;

	/// <summary>
	/// Null until BattleDataInit has run.
	/// </summary>
	public virtual CardManager GetCardManager() {
		return _CardManager;
	}
	/// <summary>
	/// Names of scene objects that BattleDataInit fetches with GameObject.Find; these objects must
	/// exist and be active when it runs.
	/// </summary>
	public string GameBaseObjectName = "GameBase";
    public string GameSkillManagerObjectName = "Skills";
    public string GameCardManagerObjectName = "Cards";
    public string GameEffectManagerObjectName = "Effects";
    public string GameCardInfoManagerObjectName = "Info";
    
    public Camera BattleCamera = null;

    /// <summary>
    /// Base names for the map, the template card and its children; cloned children get the position
    /// and wave appended, and ClearAllBattleObj spares objects that still carry one of these base
    /// names.
    /// </summary>
    public string MapDefaultObjectName = "Map";
    public string CardDefaultObjectName = "BattleCard";
    public string HPRootDefaultObjectName = "BattleHpRoot";
    public string HPDefaultObjectName = "BattleHpBase";
    public string SPDefaultObjectName = "BattleSpBase";
    public string AnimDefaultObjectName = "BattleCardAnimationBase";
    public string FrontShowObjectName = "FrontShow";
    /// <summary>
    /// Looked up by name in BattleDataInit only while both it and FrontShowAnim are null; when
    /// absent, StartFrontShow and UpdateFrontShow do nothing.
    /// </summary>
    private GameObject FrontShowObject = null;
    private Animator FrontShowAnim = null;
    private Vector2 FrontShowSize;
    public string PositionDefaultObjectName = "Position";
    /// <summary>
    /// Played on a target when no target action name applies and the target has no replacement
    /// skill id.
    /// </summary>
    public string DefaultHitActionName = "hit";
	public string DefaultStunActionName = "stun";
    /// <summary>
    /// Tag put on every clone and renamed child, so ClearAllBattleObj can find them with
    /// FindGameObjectsWithTag.
    /// </summary>
    public string DefaultBattleObjTagName = "BattleObj";
    
    /// <summary>
    /// PrepareBattleObject always applies element 0 first, so the array needs at least one entry;
    /// the summary's map picture id replaces it when in range and non-null.
    /// </summary>
    public Texture2D[] MapPicArr = new Texture2D[0];

	/// <summary>
	/// When true, positions and directions come from scene objects named Position1 to Position12
	/// and the HP and SP children are looked up under the HP root; when false the built-in layout
	/// is used and HP and SP are direct children of the card.
	/// </summary>
	public bool PrePositionObjectMode = true;
    //prepare object in editor battle scene system
    
    public int InfiniteFactor = 1;//1=every turn show logic complete,0=auto complete,-1=manual complete
    
    /// <summary>
    /// Added once to MapSetObj's local position in Start.
    /// </summary>
    public Vector3 MapAddPosition = new Vector3(0,0,0);
    /// <summary>
    /// Added to each card's world position after placement and passed to its control as the show
    /// position and the fade position.
    /// </summary>
    public Vector3 CardAddPosition = new Vector3(0,0,0);
    public Vector3 FadeCardAddPosition = new Vector3(0,0,50000);
    /// <summary>
    /// Passed to the bullet's ShootToDest as its offset.
    /// </summary>
    public Vector3 BulletAddPosition = new Vector3(0,2.5f,0);
    public Vector3 EffectCommonAddPosition = new Vector3(0,0,0);
    public Vector3 EffectNumAddPosition = new Vector3(0,5,0);
    
    /// <summary>
    /// Map local position plus MapEffectAddPosition, set in BattleDataInit; used for map effects
    /// and, when ProcessAction runs without acting, in place of card positions.
    /// </summary>
    [System.NonSerialized]public Vector3 MapEffectPosition = new Vector3(0,0,0);
    public Vector3 MapEffectAddPosition = new Vector3(0,0,0);
    /// <summary>
    /// Added to MapEffectPosition for side map effects: an acting card at positions 1 to 6 gets the
    /// down offset for its own effect and the up offset for the target's, and a second-side card
    /// the reverse.
    /// </summary>
    public Vector3 UpMapEffectAddPosition = new Vector3(0,0,0);
    public Vector3 DownMapEffectAddPosition = new Vector3(0,0,0);
    
    /// <summary>
    /// Multiplies most waits and effect times; for example 0.5 turns a 2 second ActionStayTime into
    /// 1 second.
    /// </summary>
    public float DelayFactor = 1.0f; 
	/// <summary>
	/// Length of each of the two or three waits in ProcResult; DelayFactor does not apply to it.
	/// </summary>
	public float ResultTime = 2.0f;
	/// <summary>
	/// Pause before each new turn (at least 0.1 second, times DelayFactor) and the default wait
	/// after an action.
	/// </summary>
	public float ActionStayTime = 2.0f;
    /// <summary>
    /// Defaults for an action's timings; ProcessAction replaces each with the skill's value when
    /// that value is 0 or more, so a negative skill value keeps the default here.
    /// </summary>
    public float SrcActionDelayTime = 0.0f;
    public float DestActionDelayTime = 0.0f;
	public float SrcActionLastTime = 0.2f;
	public float DestActionLastTime = 0.2f;
	public float BulletDelayTime = 0.0f;
	public float BulletLastTime = 0.2f;

	public float SrcEffectDelayTime = 0.0f;
	public float SrcEffectLastTime = 0.2f;
	public float MapEffectDelayTime = 0.0f;
	public float MapEffectLastTime = 0.2f;
    public float SrcMapEffectDelayTime = 0.0f;//src small map effect
	public float SrcMapEffectLastTime = 0.2f;
    public float DestMapEffectDelayTime = 0.0f;//dest small map effect
	public float DestMapEffectLastTime = 0.2f;

	public float DestEffectDelayTime = 0.2f;
	public float DestEffectLastTime = 0.3f;
	public float DestNumEffectDelayTime = 0.2f;
	public float DestNumEffectLastTime = 1.2f;
	public float HPBarDelayTime = 0.25f;

    /// <summary>
    /// Negates every board x coordinate in BattleDataInit, after scaling.
    /// </summary>
    public bool CardXPositionInverse = false;
	
	/// <summary>
	/// Used as both the action time and the turn wait when an action's skill id is -1.
	/// </summary>
	public float StunLastTime = 2;
    public float ShieldLastMinTime = 0.5f;//min time delay for shield change when dead
	
	/// <summary>
	/// ProcAction ends the battle once _TurnNum exceeds this; the Show field is a display copy that
	/// the summary data may replace.
	/// </summary>
	public int MaxTurnNum = 30;
	public int MaxTurnNumShow = 30;
	public TextAsset TextFile = null;

    /// <summary>
    /// Set from the summary data in PrepareBattleObject; ResultScore is added to the base score in
    /// ProcResult when the base's AllServerMode is set.
    /// </summary>
    public bool ResultWin = false;
    public int ResultScore = 0;
	
    private SkillManager _SkillManager = null;
    private CardManager _CardManager = null;
    private EffectManager _EffectManager = null;
    private CardDataInfo _CardInfoManager = null;

    private GameObject _MapObject = null;

    private int _MapPicID = 0;
    /// <summary>
    /// Each element is one turn, itself an array of action arrays; ProcAction shifts turns off the
    /// front.
    /// </summary>
    private Array _TurnDataQueue = null;//full action data array
    private Array _ActionDataQueue = null;//unit turn action data
    /// <summary>
    /// Lock shared by ProcTurn, ProcAction and ProcessAction: true from the moment an action starts
    /// until it has finished its waits, so only one action plays at a time.
    /// </summary>
    private bool _OnAction = false;
    /// <summary>
    /// While true DoUpdate skips everything, including the front show timeout; StartBattle leaves
    /// it true.
    /// </summary>
    private bool _OnPause = false;
    public bool _OnHelp = false;
	
    /// <summary>
    /// 0 before any battle, 1 while turns play, then 2, 3 and 4 in turn as ProcResult ends the
    /// battle; ProcTurn and UpdateFrontShow act only at 1.
    /// </summary>
    private int _BattleStat = 0;
    private float _ActionTime = 0;
    /// <summary>
    /// Incremented when each turn is loaded, starting from the summary's turn value minus one.
    /// </summary>
    private int _TurnNum = 0;

    /// <summary>
    /// Current and highest wave per side; positions 1 to 6 belong to the first side and 7 to 12 to
    /// the second, and each card's wave is part of its name.
    /// </summary>
    private int _FirstBattleNum = 1;
    private int _FirstBattleNumMax = 1;
    public int FirstBattleNumMaxShow = 1;
    private int _SecondBattleNum = 1;
    private int _SecondBattleNumMax = 1;
    public int SecondBattleNumMaxShow = 1;

	public string FirstBattleNumEffectShowName = "";
	public string SecondBattleNumEffectShowName = "";
    public float BattleNumEffectLastTime = 1.5f;
    public float BattleNumShowDelayTime = 0.5f;
	public float BattleNumShowPauseTime = 1;
	
	/// <summary>
	/// Hidden template that CreateBattleCard clones; the reference is kept because GameObject.Find
	/// does not return it once it is deactivated.
	/// </summary>
	private GameObject _BaseBattleCard = null;

    private float FrontShowStartTime = 0;
    public bool UseCardSkillFrontAnimation = true;
    public float FrontShowTime = 1.2f;
    public float WaitBattleStartTime = 2.0f;

    /// <summary>
    /// Seconds since StartBattle, paused time included, compared with WaitBattleStartTime before
    /// turns begin.
    /// </summary>
    private float _BattleTime = 0;
	private float _BattleStartTime = 0;
    
	/// <summary>
	/// Set to -1 when an action's skill uses a front action; ProcessAction then waits for it to
	/// leave -1 and come back to 0, and this class only ever sets 0 or -1, so the wait ends only
	/// when it is changed from outside.
	/// </summary>
	public int WaitEffectNum = 0;
	public int BonusScore = 0;

	public GameObject BattleRootObj = null;//battle unit object parent
    public GameObject MapSetObj = null;//set battle map replace default(select automaticly)
    
	/// <summary>
	/// Indexed by board position 1 to 12; index 0 is not used by cards but is still scaled, and
	/// BattleDataInit fills or rescales the array in place.
	/// </summary>
	public Vector3[] BattlePositions = null;
	public Quaternion[] BattleDirections = null;
	
	//do once at start
    private bool BattleDataInited = false;//if is true prepare has been called once 
	public Vector3[] BossScale = null;
	public Texture2D[] BossFrontShow = null;
	public Texture2D[] BossBackShow = null;
	
    /// <summary>
    /// ProcessAction clears it around the acting card's start, and ProcTurn starts no action while
    /// it is true.
    /// </summary>
    public bool FinalCast = false;//become true when final cast for audio&animation control
	[System.NonSerialized]public float FinalCastTime = 0.5f;//audio&animation for final cast
	[System.NonSerialized]public SkillData FinalCastSkillData = null;
	[System.NonSerialized]public int FinalCastShowID = -1;
	[System.NonSerialized]public Texture2D FinalCastShowTex = null; //texture of card when final cast
	[System.NonSerialized]public int FinalClassID = -1;
    /// <summary>
    /// InvokeCard writes only indices 0 and 1, the summed attack and defense of the side's shown
    /// cards; PrepareBattleObject zeroes all four.
    /// </summary>
    [System.NonSerialized]public int[] FirstPowerValues = new int[4];
    [System.NonSerialized]public int[] SecondPowerValues = new int[4];
	[System.NonSerialized]public int[] MaxFirstPowerValues = new int[4];
    [System.NonSerialized]public int[] MaxSecondPowerValues = new int[4];
    /// <summary>
    /// Set by StartBattle, called once with an empty Array at the end of ProcResult, then cleared.
    /// </summary>
    private System.Action<Array> BackFunc = null;
    
    /// <summary>
    /// Set to each action's source position by ProcessAction, even in preparation runs, and to 1 by
    /// Start.
    /// </summary>
    [System.NonSerialized]
    public int OnPos = -1;
    
    /// <summary>
    /// Type 0 gives the first side's wave; any other value gives the second side's.
    /// </summary>
    public virtual int GetBattleNum(int type)
    {
    	if(type==0)
    		return _FirstBattleNum;
    	else
    		return _SecondBattleNum;
    }

    public virtual int GetTurnNum()
    {
    	return _TurnNum;
    }

    public virtual int GetStat()
    {
    	return _BattleStat;
    }
    
    public virtual EffectManager GetEffectManager()
    {
    	return _EffectManager;
   	}
   	
   	/// <summary>
   	/// World position of the map object; usable only after BattleDataInit.
   	/// </summary>
   	public virtual Vector3 GetMidPosition()
   	{
   		return _MapObject.transform.position;
   	}

	/// <summary>
	/// Clones the template for one position and wave, names the clone and its HP, SP and animation
	/// children with the position and wave suffix, hands the data to its BattleCardControl and
	/// registers it; a second card with the same position and wave makes Dictionary.Add throw.
	/// </summary>
	public virtual void CreateBattleCard(int cardPos, int cardID, int maxHP, int cardStat, Array info, Array pinfo)
	{
        if(_BaseBattleCard==null) {
            print("base battle card not absent"); return;
        }
        
        // Instantiate takes the raw board position as a world position; after reparenting, the
        // same value is applied again as the local position.
        GameObject battleCard = (GameObject)GameObject.Instantiate(_BaseBattleCard,BattlePositions[cardPos],_BaseBattleCard.transform.rotation);
        battleCard.SetActive(true);
        
        battleCard.tag = DefaultBattleObjTagName;
        battleCard.transform.parent = BattleRootObj.transform;
        
        // Multiplies each axis of the clone's local scale by the game base's; for example (1,1,1)
        // with a base scale of (0.5,0.5,1) becomes (0.5,0.5,1).
        float battleScaleX = battleCard.transform.localScale.x * GameBaseClass.gameObject.transform.localScale.x;
        Vector3 battleScale = battleCard.transform.localScale;
        battleScale.x = battleScaleX;
        battleCard.transform.localScale = battleScale;
        float battleScaleY = battleCard.transform.localScale.y * GameBaseClass.gameObject.transform.localScale.y;
        battleScale = battleCard.transform.localScale;
        battleScale.y = battleScaleY;
        battleCard.transform.localScale = battleScale;
        float battleScaleZ = battleCard.transform.localScale.z * GameBaseClass.gameObject.transform.localScale.z;
        battleScale = battleCard.transform.localScale;
        battleScale.z = battleScaleZ;
        battleCard.transform.localScale = battleScale;
        
        // Example: position 3 and wave 2 give BattleCard3_2, the key that GetBattleCardObject
        // builds.
        battleCard.name = CardDefaultObjectName + cardPos + "_" + cardStat;
        battleCard.transform.localPosition = BattlePositions[cardPos];
        
        // Both positions are taken in world space after the local placement.
        Vector3 cardPosition = battleCard.transform.position + CardAddPosition;
        Vector3 fadePosition = battleCard.transform.position + FadeCardAddPosition;
        
        // Renaming the children keeps them apart from the template's own children, which
        // ClearAllBattleObj spares by their base names.
        Transform hpRoot = battleCard.transform.FindChild(HPRootDefaultObjectName);
        if(hpRoot) {
        	hpRoot.name = HPRootDefaultObjectName + cardPos + "_" + cardStat;
        	hpRoot.tag = DefaultBattleObjTagName;
       	}
        
        Transform HPBase = null;
        if(PrePositionObjectMode)
	        HPBase = hpRoot.FindChild(HPDefaultObjectName);
        else 
        	HPBase = battleCard.transform.FindChild(HPDefaultObjectName);
        HPBase.name = HPDefaultObjectName + cardPos + "_" + cardStat;
        HPBase.tag = DefaultBattleObjTagName;
        
        Transform SPBase = null;
        if(PrePositionObjectMode)
	        SPBase = hpRoot.FindChild(SPDefaultObjectName);
        else 
        	SPBase = battleCard.transform.FindChild(SPDefaultObjectName);
        SPBase.name = SPDefaultObjectName + cardPos + "_" + cardStat;
        SPBase.tag = DefaultBattleObjTagName;
                
        Transform AnimBase = battleCard.transform.FindChild(AnimDefaultObjectName);
        AnimBase.name = AnimDefaultObjectName + cardPos + "_" + cardStat;
        AnimBase.tag = DefaultBattleObjTagName;
        // Turns the card's animation to face its board direction.
        AnimBase.transform.localRotation = BattleDirections[cardPos];
        
        BattleCardControl control = battleCard.GetComponent(typeof(BattleCardControl)) as BattleCardControl;
        control.PrepareData(this,_CardInfoManager,cardPos,cardID,info,pinfo,maxHP,cardStat,cardPosition,fadePosition);
        
        CardPosDict.Add(battleCard.name,battleCard);
		// Hidden until InvokeCard activates it for its wave.
		battleCard.SetActive(false);
	}
	
	/// <summary>
	/// Shows and initializes cards for a wave and refreshes the power sums. With src -1, every
	/// current-wave card on both sides is activated and initialized. With src 0 or 1 and oNum, the
	/// previous wave, differing from that side's current wave, each position pairs the current-wave
	/// card with the oNum card and handles the pair by addType. Any other call changes nothing.
	/// </summary>
	public virtual void InvokeCard(int src, int oNum, int addType)
	{
		int i = 1;
		GameObject srcCard = null;
		GameObject destCard = null;
		BattleCardControl srcControl = null;
		BattleCardControl destControl = null;
		
        string refName = "";
        
        //first add total tool effect
        if((src == -1) || ((src == 0) && (oNum != _FirstBattleNum)))
        {
            FirstPowerValues[0] = 0;
            FirstPowerValues[1] = 0;
        }
        
        if((src == -1) || ((src == 1) && (oNum != _SecondBattleNum)))
        {
            SecondPowerValues[0] = 0;
            SecondPowerValues[1] = 0;
        }
        
		// Positions 1 to 6 are the first side.
		for(i = 1; i < 7; i++)//first battle position
		{
			if(src == -1)//total
			{
				srcCard = GetBattleCardObject(i);
                if(srcCard == null) continue;
                
				srcCard.SetActive(true);
				srcControl = srcCard.GetComponent(typeof(BattleCardControl)) as BattleCardControl;
				srcControl.InitCard(_FirstBattleNum);
                
                FirstPowerValues[0] += srcControl.PowerAttack;
                FirstPowerValues[1] += srcControl.PowerDefense;
			}
			else if((src == 0) && (oNum != _FirstBattleNum))//change data
			{
				srcCard = null;
				srcControl = null;
				destCard = null;
				destControl = null;
				
				// Here src is the card of the new wave and dest the card of the old wave oNum,
				// because ProcessAction has already updated the side's wave number.
				srcCard = GetBattleCardObject(i);
                if(srcCard) {
					srcCard.SetActive(true);
					srcControl = srcCard.GetComponent(typeof(BattleCardControl)) as BattleCardControl;
                }
					
				destCard = GetBattleCardObject(i,oNum);
                if(destCard) {
					destCard.SetActive(true);
					destControl = destCard.GetComponent(typeof(BattleCardControl)) as BattleCardControl;
				}
				
				// addType 0 initializes both cards with the new wave number.
				if(addType == 0)
				{
					if(destControl != null) 
						destControl.InitCard(_FirstBattleNum);
					if(srcControl != null)	
						srcControl.InitCard(_FirstBattleNum);
				}
				
				// addType 1 initializes the old card only when a new card also exists at this
				// position, then initializes the new one.
				if(addType == 1)
				{
					if((srcControl != null) && (destControl != null))							
						destControl.InitCard(_FirstBattleNum);
					if(srcControl != null)	
						srcControl.InitCard(_FirstBattleNum);
				}
				
				// addType 2 swaps object names and their dictionary entries, so lookups by the new
				// wave number now return the object that was on the board.
				if(addType == 2)
				{
					if((srcControl != null) && (destControl != null))
					{
						refName = srcCard.name;
						srcCard.name = destCard.name;
						destCard.name = refName;
						CardPosDict[srcCard.name] = srcCard;
						CardPosDict[destCard.name] = destCard;
					}
				}
                
                // The sums use whatever object srcControl holds, including after an addType 2
                // swap.
                if(srcControl != null)
                {
                    FirstPowerValues[0] += srcControl.PowerAttack;
                    FirstPowerValues[1] += srcControl.PowerDefense;
                }
			}
		}
		
		// Positions 7 to 12 are the second side; this loop mirrors the one above.
		for(i = 7; i < 13; i++)
		{
			if(src == -1)//total
			{
				srcCard = GetBattleCardObject(i);
                if(srcCard == null) continue;
                
				srcCard.SetActive(true);
				srcControl = srcCard.GetComponent(typeof(BattleCardControl)) as BattleCardControl;
				srcControl.InitCard(_SecondBattleNum);
                
                SecondPowerValues[0] += srcControl.PowerAttack;
                SecondPowerValues[1] += srcControl.PowerDefense;
			}
			else if((src == 1) && (oNum != _SecondBattleNum))//change card
			{
				srcCard = null;
				srcControl = null;
				destCard = null;
				destControl = null;
				
				srcCard = GetBattleCardObject(i);
                if(srcCard) {
					srcCard.SetActive(true);
					srcControl = srcCard.GetComponent(typeof(BattleCardControl)) as BattleCardControl;
                }
					
				destCard = GetBattleCardObject(i,oNum);
                if(destCard) {
					destCard.SetActive(true);
					destControl = destCard.GetComponent(typeof(BattleCardControl)) as BattleCardControl;
				}
				
				if(addType == 0)
				{
					if(destControl != null) 
						destControl.InitCard(_SecondBattleNum);
					if(srcControl != null)	
						srcControl.InitCard(_SecondBattleNum);
				}
				
				if(addType == 1)
				{
					if((srcControl != null) && (destControl != null))							
						destControl.InitCard(_SecondBattleNum);
					if(srcControl != null)	
						srcControl.InitCard(_SecondBattleNum);
                }
				
				if(addType == 2)
				{
					if((srcControl != null) && (destControl != null))
					{
						refName = srcCard.name;
						srcCard.name = destCard.name;
						destCard.name = refName;
						CardPosDict[srcCard.name] = srcCard;
						CardPosDict[destCard.name] = destCard;
					}
				}
				
                if(srcControl != null)
                {
                    SecondPowerValues[0] += srcControl.PowerAttack;
                    SecondPowerValues[1] += srcControl.PowerDefense;
                }
			}
		}

        // The Max copies hold the totals taken at this wave change; nothing else in this class
        // writes them.
        if((src == -1) || ((src == 0) && (oNum != _FirstBattleNum)))
        {
            MaxFirstPowerValues[0] = FirstPowerValues[0];
            MaxFirstPowerValues[1] = FirstPowerValues[1];
        }
        
        if((src == -1) || ((src == 1) && (oNum != _SecondBattleNum)))
        {
            MaxSecondPowerValues[0] = SecondPowerValues[0];
            MaxSecondPowerValues[1] = SecondPowerValues[1];
        }
	}

	/// <summary>
	/// Destroys every registered card, shown or hidden, and every tagged battle object except those
	/// still carrying a base name, so template children that were never renamed survive.
	/// </summary>
	public virtual void ClearAllBattleObj()
    {
        // CardPosDict itself is not emptied here; StartBattle clears it right after calling this.
        foreach(GameObject card in CardPosDict.Values)
            GameObject.Destroy(card);
        // Destroy is deferred to the end of the frame, so objects marked above can still be
        // returned by this search.
        GameObject[] objArr = GameObject.FindGameObjectsWithTag(DefaultBattleObjTagName);       
        foreach(GameObject obj in objArr) 
        {             
            if(obj.name == MapDefaultObjectName || obj.name == HPDefaultObjectName || obj.name == AnimDefaultObjectName || obj.name == SPDefaultObjectName) continue;        
            GameObject.Destroy(obj);
        }
    }

    public virtual GameObject GetBattleCardObject(int cardPos)
    {
        return GetBattleCardObject(cardPos,-1);
    }
    
    /// <summary>
    /// Builds the card name from the position and either anum, when it is 0 or more, or the side's
    /// current wave; for example position 8 with anum -1 and second wave 2 looks up BattleCard8_2.
    /// Returns null when no card has that name.
    /// </summary>
    public virtual GameObject GetBattleCardObject(int cardPos,int anum)
    {
        string cardName = CardDefaultObjectName + cardPos;
        if(cardPos < 7)
            cardName = (anum >= 0) ? (cardName + "_" + anum) : (cardName + "_" + _FirstBattleNum);
        else
            cardName = (anum >= 0) ? (cardName + "_" + anum) : (cardName + "_" + _SecondBattleNum);
        if(!CardPosDict.ContainsKey(cardName)) 
            return null;
        
        return CardPosDict[cardName];
    }

    public virtual void BattleDataInit()
    {
		// Cards use indices 1 to 12, so a shorter array, or non-preposition mode, falls back to
		// this built-in layout.
		if((BattlePositions.Length < 13) || (!PrePositionObjectMode))
			BattlePositions = new Vector3[] { new Vector3(0,0,0), 
						 new Vector3(450,-350,1), new Vector3(-13,-350,1), new Vector3(-488,-350,1), 
						 new Vector3(450,-900,1), new Vector3(-13,-900,1), new Vector3(-488,-900,1), 
						 new Vector3(450,420,1), new Vector3(-13,420,1), new Vector3(-488,420,1), 
						 new Vector3(450,970,1), new Vector3(-13,970,1), new Vector3(-488,970,1) };
        if(BattleDirections.Length < 13)
        	BattleDirections = new Quaternion[] { new Quaternion(), 
						 new Quaternion(), new Quaternion(), new Quaternion(), 
						 new Quaternion(), new Quaternion(), new Quaternion(), 
						 new Quaternion(), new Quaternion(), new Quaternion(), 
						 new Quaternion(), new Quaternion(), new Quaternion() };
        
        int poi = 0;
        // A missing PositionN object leaves that slot at its existing value.
        if(PrePositionObjectMode) {
	        for(poi = 1; poi <= 12; poi++) {
	        	GameObject posObj = GameObject.Find(PositionDefaultObjectName + poi);
	        	if(posObj != null) {
        			BattlePositions[poi] = posObj.transform.localPosition;
        			BattleDirections[poi] = posObj.transform.localRotation;
        		}
       		}
        }
        
        // GameBaseClass must be set before the rescale below, which reads its local scale.
        GameBaseClass = GameObject.Find(GameBaseObjectName).GetComponent(typeof(@base)) as @base;
        if(BattleRootObj == null) {
        	BattleRootObj = this.gameObject;
       	}
        // Scaling happens in place, which is why PrepareBattleObject calls this only once; z is
        // left unchanged.
        for(poi = 0; poi < BattlePositions.Length; poi++)//auto rescale battle position
        {
			BattlePositions[poi].x = BattlePositions[poi].x*GameBaseClass.gameObject.transform.localScale.x;
			BattlePositions[poi].y = BattlePositions[poi].y*GameBaseClass.gameObject.transform.localScale.y;
			if(CardXPositionInverse)
				BattlePositions[poi].x = - BattlePositions[poi].x;
        }
        //rescale
        
        _SkillManager = GameObject.Find(GameSkillManagerObjectName).GetComponent(typeof(SkillManager)) as SkillManager;
        
        _CardManager = GameObject.Find(GameCardManagerObjectName).GetComponent(typeof(CardManager)) as CardManager;
        
        _EffectManager = GameObject.Find(GameEffectManagerObjectName).GetComponent(typeof(EffectManager)) as EffectManager;

        // Kept if it is already assigned.
        if(_CardInfoManager == null)
        	_CardInfoManager = GameObject.Find(GameCardInfoManagerObjectName).GetComponent ("CardDataInfo") as CardDataInfo;

        if(MapSetObj == null)
        	_MapObject = GameObject.Find(MapDefaultObjectName);
        else
        	_MapObject = MapSetObj;

		// Uses the map's local position, while GetMidPosition uses its world position.
		MapEffectPosition = _MapObject.transform.localPosition + MapEffectAddPosition;

        // Start may already have cached and hidden the template.
        if(_BaseBattleCard == null) {
	        _BaseBattleCard = GameObject.Find(CardDefaultObjectName);
       	}
        _BaseBattleCard.SetActive(false);

        if((FrontShowObject==null)&&(FrontShowAnim==null)) {
	        FrontShowObject = GameObject.Find(FrontShowObjectName);
	        if(FrontShowObject != null)
		        FrontShowAnim = FrontShowObject.GetComponent <Animator>();
        }
        BattleDataInited = true;
    }

	/// <summary>
	/// Builds the battle from GameBaseClass.PrepareData. Element 0 lists cards as [position, card
	/// id, HP, wave?, title info?, player info?]. Element 1 is the turn queue. An optional element
	/// 2 is a summary of at least six values that sets the result, turn count, display maxima,
	/// score and, as a seventh value, the map picture.
	/// </summary>
	public virtual void PrepareBattleObject()
    {
		if(!BattleDataInited)
			BattleDataInit();

        int i = 0;
		Array fullData = GameBaseClass.PrepareData();
		
		_FirstBattleNumMax = 1;
		_SecondBattleNumMax = 1;
		
        for(i = 0; i < FirstPowerValues.Length; i++)
        {
            FirstPowerValues[i] = 0;
            SecondPowerValues[i] = 0;
        }
        
		Array objectDataArr = fullData[0] as Array;
		for(i = 0; i < objectDataArr.length; i++)
		{
			Array objData = (objectDataArr[i] as Array);
			int cardPos = (int)objData[0];
			int cardID = (int)objData[1];
			int cardHP = (int)objData[2];
			int cardStat = 1;
			if(objData.length > 3)
				cardStat = (int)objData[3];
			
			// Tracks each side's highest wave; for example first-side waves 1, 1 and 2 give
			// _FirstBattleNumMax 2.
			if(cardPos<7 && cardStat>_FirstBattleNumMax)
				_FirstBattleNumMax = cardStat;
			else if(cardPos>=7 && cardStat>_SecondBattleNumMax)
				_SecondBattleNumMax = cardStat;
			
			Array cardTitleInfo = null;
			if(objData.length > 4)
				cardTitleInfo = objData[4] as Array;
			Array cardPlayerInfo = null;
			if(objData.length > 5)
				cardPlayerInfo = objData[5] as Array;
			
			CreateBattleCard(cardPos, cardID, cardHP, cardStat, cardTitleInfo, cardPlayerInfo);	
		}
		
		// Both sides start on wave 1, so the total InvokeCard call shows only wave 1 cards.
		_FirstBattleNum = 1;
		_SecondBattleNum = 1;
		InvokeCard(-1,-1,-1);

		if(FrontShowObject != null) FrontShowObject.renderer.enabled = false;

		_TurnDataQueue = fullData[1] as Array;
		_ActionDataQueue = null;

        ResultWin = false;
		_TurnNum = 0;
        FirstBattleNumMaxShow = _FirstBattleNumMax;
        SecondBattleNumMaxShow = _SecondBattleNumMax;
        MaxTurnNumShow = MaxTurnNum;
        ResultScore = 0;
		
        _MapPicID = 0;
		
		if(fullData.length > 2)
		{
			Array summaryData = fullData[2] as Array;
			if(summaryData != null && summaryData.length >= 6)
			{
				ResultWin = (bool)(summaryData[0]);
				_TurnNum = (int)(summaryData[1]);
                // Stored one lower because ProcAction adds one as it loads each turn; a summary
                // value of 5 becomes 4 and reads 5 again once the first turn loads.
                _TurnNum--;
				MaxTurnNumShow = (int)(summaryData[2]);
				FirstBattleNumMaxShow = (int)(summaryData[3]);
				SecondBattleNumMaxShow = (int)(summaryData[4]);
				ResultScore = (int)(summaryData[5]);

				if(summaryData.length >= 7) 
					_MapPicID = (int)(summaryData[6]);
			}
		}

        // An out-of-range or empty map picture id keeps element 0.
        _MapObject.renderer.material.mainTexture = MapPicArr[0];
		if(_MapPicID >= 0 && MapPicArr.Length > _MapPicID && MapPicArr[_MapPicID] != null)
			_MapObject.renderer.material.mainTexture = MapPicArr[_MapPicID];

		if(UseCameraMoveBattle) {
			BattleCameraControl cameraControl = (BattleCamera.gameObject.GetComponent("BattleCameraControl") as BattleCameraControl);
			if(cameraControl == null)
				print("battle camera get error");
			else
				cameraControl.SetToMode("BattleMode");
		}
        _OnAction = false;
    }

    /// <summary>
    /// Ends a battle over several waits: stat 2, a board clear unless camera mode is on, stat 3, in
    /// camera mode a switch to StoryMode followed by a clear, then stat 4, the score, effect
    /// cleanup, the base's ProcessStat and the callback. With ResultTime 2 this takes 4 seconds, or
    /// 6 in camera mode.
    /// </summary>
    public virtual IEnumerator ProcResult()
    {
        // Setting stat 2 before the first yield stops ProcTurn's loop in the same call that
        // started this.
        _OnAction = false;
		_BattleStat = 2;//battle end check
		
        yield return new WaitForSeconds(ResultTime);

        if(!UseCameraMoveBattle) 
			ClearAllBattleObj();//full new battle clear
        
        yield return new WaitForSeconds(ResultTime);

        _BattleStat = 3;
        if(UseCameraMoveBattle)
        {
			BattleCameraControl cameraControl = (BattleCamera.gameObject.GetComponent("BattleCameraControl") as BattleCameraControl);
			if(cameraControl == null)
				print("battle camera get error");
			else
				cameraControl.SetToMode("StoryMode");
            yield return new WaitForSeconds(ResultTime);
            ClearAllBattleObj();
        }
		
		_BattleStat = 4;
        if(GameBaseClass.AllServerMode)
            GameBaseClass.score = GameBaseClass.score + ResultScore;
		
        _EffectManager.ClearAllEffects();

        GameBaseClass.ProcessStat();
        if(BackFunc!=null) BackFunc(new Array());
        BackFunc = null;
    }

	public virtual bool CheckSkillShow(int skillShowID,SkillData skill)
	{
		return skill.BaseData.UseFrontAction;
	}

    /// <summary>
    /// Dispatches one action. It ends the battle when the turn limit is passed or all turns are
    /// used, and it loads the next turn when the current one is empty. It then shifts off the next
    /// action and starts ProcessAction, which releases _OnAction when it finishes.
    /// </summary>
    public virtual IEnumerator ProcAction()
    {
        // Any other caller returns at once while an action runs.
        if(_OnAction) yield break;
		_OnAction = true;
        
		// Checked before every action, so once _TurnNum passes MaxTurnNum the rest of the current
		// turn does not play; with 30, the 31st turn's first action still plays because it is
		// dispatched in the call that loads that turn.
		if(_TurnNum > MaxTurnNum)//check turn num to over
		{
			StartCoroutine(ProcResult());
			_OnAction = false;
			yield break;
		}
        
        if(_ActionDataQueue == null || _ActionDataQueue.length < 1)
        {
			if(_TurnDataQueue == null || _TurnDataQueue.length < 1)
			{
                StartCoroutine(ProcResult());
                _OnAction = false;
				yield break;
			}
			
			// _OnAction stays true through the wait, so ProcTurn starts nothing else meanwhile.
			_ActionDataQueue = _TurnDataQueue.shift() as Array;
			_OnAction = true;
			
			float stayEndTime = this.ActionStayTime;
			if(stayEndTime<0.1f) stayEndTime = 0.1f;
            yield return new WaitForSeconds(stayEndTime*DelayFactor);//stay for seconds;

			_TurnNum++;
            
			// An empty turn still counts toward _TurnNum; the lock is released and the next call
			// loads the following turn.
			if(_ActionDataQueue.length < 1) 
            {
				_OnAction = false;
				yield break;
			}
        }
        
        Array actionDataArr = _ActionDataQueue.shift() as Array;
		
		// StartCoroutine runs ProcessAction up to its first yield at once, so an action that
		// finishes without waiting clears _OnAction before this returns.
		StartCoroutine(ProcessAction(actionDataArr,true));

        yield break;
    }
    
    /// <summary>
    /// Fires a bullet from the source to the target board position. The name is searched first as a
    /// scene object and then as a Bullet prefab in the effect manager; with act false only the
    /// lookup runs and nothing is created. An empty name or 0 skips everything.
    /// </summary>
    public virtual IEnumerator ShowBulletAction(string bulletName,int srcPos,int destPos,int bulletID,float delayTime,float lastTime,bool act)
    {
        if(bulletName==string.Empty || bulletName=="0") yield break;
        
		// The delay comes before the lookup and applies only when acting.
		if(act && delayTime > 0)
			yield return new WaitForSeconds(delayTime);

		bool prefab = false;

        GameObject obj = GameObject.Find(bulletName);
		if(obj == null)//check effect manager
		{
			prefab = true;
			obj = _EffectManager.GetEffectPrefab(bulletName,"Bullet");
			if(obj==null)
			{
				print("bullet "+ bulletName + " not found");
				yield break;
			}
		}
        if(!act) {
	        obj = null;
	        yield break;
        }
        
        // Spawned at the raw board position in world space and not parented to the battle root.
        GameObject bullet = (GameObject)GameObject.Instantiate(obj,BattlePositions[srcPos],obj.transform.rotation);
        
		// Same per-axis scaling by the game base as in CreateBattleCard.
		float modelScaleX = bullet.transform.localScale.x * GameBaseClass.gameObject.transform.localScale.x;
		Vector3 modelScale = bullet.transform.localScale;
		modelScale.x = modelScaleX;
		bullet.transform.localScale = modelScale;
		float modelScaleY = bullet.transform.localScale.y * GameBaseClass.gameObject.transform.localScale.y;
		modelScale = bullet.transform.localScale;
		modelScale.y = modelScaleY;
		bullet.transform.localScale = modelScale;
		float modelScaleZ = bullet.transform.localScale.z * GameBaseClass.gameObject.transform.localScale.z;
		modelScale = bullet.transform.localScale;
		modelScale.z = modelScaleZ;
		bullet.transform.localScale = modelScale;
		
		bullet.name = "bullet";
        bullet.tag = "EffectObj";
        
        BulletControl control = bullet.GetComponent(typeof(BulletControl)) as BulletControl;
        control.InitBulletEffect(_EffectManager);
		
        if(BattlePositions[srcPos]!=null && BattlePositions[destPos]!=null && control)
            StartCoroutine(control.ShootToDest(BattlePositions[srcPos],BattlePositions[destPos],lastTime,BulletAddPosition,prefab));
        
        // Destroyed 0.01 seconds after the flight time ends.
        if(bullet)
        	GameObject.Destroy(bullet,lastTime + 0.01f);

        yield break;
    }
    
    /// <summary>
    /// Starts the card's animation coroutine when the card has an animation control, and returns
    /// the card id, which ProcessAction uses as the front show id. An ft strictly between 0 and 0.9
    /// sets fungus; acting cards pass -1 and targets pass exFT.
    /// </summary>
    public virtual int ShowObjectAction(GameObject srcObj,string actionName,float delayTime,float lastTime,bool srcAction,float ft)
    {
        BattleCardControl control = srcObj.GetComponent(typeof(BattleCardControl)) as BattleCardControl;
        BattleCardAnimationControl anim = control.CardAnimationControl;
        bool fungus = false;
        if(ft > 0 && ft < 0.9f)
        	fungus = true;
        if(anim) StartCoroutine(anim.PlayAction(actionName,delayTime,lastTime,this._TurnNum,srcAction,fungus));
        
        return control.CardID;
    }

	/// <summary>
	/// Runs every queued action through ProcessAction with act false before play. Effect calls and
	/// bullet lookups are made at the map effect position, and no wave, HP or SP changes and no
	/// timed wait happen, only frame yields between targets.
	/// </summary>
	public virtual void PrepareAllEffect()
	{
		for(int i  = 0; i < _TurnDataQueue.length; i++)
		{
			Array turnDataArr = _TurnDataQueue[i] as Array;
			if(turnDataArr == null) continue;
			for(int j = 0; j < turnDataArr.length; j++)
			{
				Array actionDataArr = turnDataArr[j] as Array;
				StartCoroutine(ProcessAction(actionDataArr,false));
			}
		}
	}

    /// <summary>
    /// Plays one action array. If element 0 holds at least [side, new wave, addType?] and side is 0
    /// or 1, the action is a wave change. Otherwise the layout is [element 0, source position,
    /// skill id, targets, source SP], where each target is [position, effect id, value 1, value 2,
    /// replacement skill id?, ft?]. With act false only the effect and bullet calls run, placed at
    /// the map effect position.
    /// </summary>
    public virtual IEnumerator ProcessAction(Array actionDataArr,bool act)
    {
        int infiniteFactor = 0;
		
        if(actionDataArr[0] != null)
        {
            Array specialArr = (actionDataArr[0] as Array);
			
            if(specialArr.length >= 2)//turnbegin
            {
                int side = (int)specialArr[0];
                int newWave = (int)specialArr[1];
                int addType = 0;
				
				if(specialArr.length >= 3) 
                    addType = (int)specialArr[2];
                int oNum = -1;

                if(side == 0)
                {
                	if(_FirstBattleNum >= 0)
                		oNum = _FirstBattleNum;
					// The old wave is captured in oNum before the update, so InvokeCard can pair
					// the old and new cards.
					if(act) _FirstBattleNum = newWave;
					
                    StartCoroutine(_EffectManager.AddTypeEffect(FirstBattleNumEffectShowName,"MapEffect",_MapObject.transform.position,0,BattleNumEffectLastTime*DelayFactor,1,true,act));
					
                    // Without act the wave number is not changed, and only the effect call is
                    // made.
                    if(!act) yield break;
                    if(BattleNumShowDelayTime > 0)
                        yield return new WaitForSeconds(BattleNumShowDelayTime*DelayFactor);
					
					InvokeCard(side,oNum,addType);

					if(BattleNumShowPauseTime > 0)
						yield return new WaitForSeconds(BattleNumShowPauseTime*DelayFactor);
                    
                    // A wave change releases the lock itself and plays no skill.
                    _OnAction = false;

                    yield break;
                }

                if(side == 1)
                {
					if(_SecondBattleNum >= 0)
						oNum = _SecondBattleNum;
					if(act) _SecondBattleNum = newWave;
					
                    StartCoroutine(_EffectManager.AddTypeEffect(SecondBattleNumEffectShowName,"MapEffect",_MapObject.transform.position,0,BattleNumEffectLastTime*DelayFactor,1,true,act));

					if(!act) yield break;
                    if(BattleNumShowDelayTime > 0)
                        yield return new WaitForSeconds(BattleNumShowDelayTime*DelayFactor);
					
                    InvokeCard(side,oNum,addType);

                    if(BattleNumShowPauseTime > 0)
						yield return new WaitForSeconds(BattleNumShowPauseTime*DelayFactor);
						
                    _OnAction = false;

                    yield break;
                }
            }
        }
        
        int srcPos = (int)actionDataArr[1];//0 for turn begin effect
        int skillID = (int)actionDataArr[2];//0 for no skill
		Array destDataArr = actionDataArr[3] as Array;//dest effect 
        int destNum = destDataArr.length;
		// True for the first side; passed to every effect call.
		bool srcDown = srcPos<7;
		int srcSP = (int)actionDataArr[4];

        // Looked up under the source side's current wave; when acting, a missing card ends the
        // action and releases the lock.
        GameObject srcObj = GetBattleCardObject(srcPos);
        if(act && srcObj == null) 
        {
            _OnAction = false;
            yield break;
        }
        OnPos = srcPos;

        // A skill that isn't found leaves every name empty and every timing at its class default.
        SkillData skillData = _SkillManager.GetSkillData(skillID);

        string actName = string.Empty;
        string destActName = string.Empty;
        string bulletName = string.Empty;
        string srcEffectName = string.Empty;
        string destEffectName = string.Empty;
        string srcMapEffectName = string.Empty;
        string destMapEffectName = string.Empty;
        string mapEffectName = string.Empty;
		
		float srcActionDelayTime = SrcActionDelayTime;
		float srcActionLastTime = SrcActionLastTime;
		float srcEffectDelayTime = SrcEffectDelayTime;
		float srcEffectLastTime = SrcEffectLastTime;
		float mapEffectDelayTime = MapEffectDelayTime;
		float mapEffectLastTime = MapEffectLastTime;
		float srcMapEffectDelayTime = SrcMapEffectDelayTime;
		float srcMapEffectLastTime = SrcMapEffectLastTime;
		float destMapEffectDelayTime = DestMapEffectDelayTime;
		float destMapEffectLastTime = DestMapEffectLastTime;
		float bulletDelayTime = BulletDelayTime;
		float bulletLastTime = BulletLastTime;
		float destActionDelayTime = DestActionDelayTime;
		float destActionLastTime = DestActionLastTime;
		float destEffectDelayTime = DestEffectDelayTime;
		float destEffectLastTime = DestEffectLastTime;
		float destNumDelayTime = DestNumEffectDelayTime;
        float hpDelayTime = HPBarDelayTime;
        float turnActionTime = ActionStayTime;

        if(skillData)
        {
            actName = skillData.BaseData.SrcActionName;
            destActName = skillData.BaseData.DestActionName;
			bulletName = skillData.BaseData.BulletEffectName;
			srcEffectName = skillData.BaseData.SrcEffectName;
			destEffectName = skillData.BaseData.DestEffectName;
			mapEffectName = skillData.BaseData.MapEffectName;
			srcMapEffectName = skillData.BaseData.SrcMapEffectName;
			destMapEffectName = skillData.BaseData.DestMapEffectName;
            
			// With two or more group names the source action depends on side: the first name for
			// positions 1 to 6, the second for 7 to 12.
			if(skillData.BaseData.SrcActionNameGroup.Length >= 2) 
				if(srcPos < 7) actName = skillData.BaseData.SrcActionNameGroup[0];
				else actName = skillData.BaseData.SrcActionNameGroup[1];
			
            // Each skill timing of 0 or more replaces the local default; for example a skill
            // SrcActionDelayTime of -1 keeps the class value 0.0.
            if(skillData.BaseData.SrcActionDelayTime >= 0)
            	srcActionDelayTime = skillData.BaseData.SrcActionDelayTime;
            if(skillData.BaseData.DestActionDelayTime >= 0)
            	destActionDelayTime = skillData.BaseData.DestActionDelayTime;
            if(skillData.BaseData.SrcActionLastTime >= 0)
            	srcActionLastTime = skillData.BaseData.SrcActionLastTime;
            if(skillData.BaseData.DestActionLastTime >= 0)
            	destActionLastTime = skillData.BaseData.DestActionLastTime;
            	
            if(skillData.BaseData.SrcDelayTime >= 0)
            	srcEffectDelayTime = skillData.BaseData.SrcDelayTime;
            if(skillData.BaseData.SrcLastTime >= 0)
            	srcEffectLastTime = skillData.BaseData.SrcLastTime;
            	
            if(skillData.BaseData.BulletDelayTime >= 0)
            	bulletDelayTime = skillData.BaseData.BulletDelayTime;
            if(skillData.BaseData.BulletLastTime >= 0)
            	bulletLastTime = skillData.BaseData.BulletLastTime;

            if(skillData.BaseData.DestDelayTime >= 0)
            	destEffectDelayTime = skillData.BaseData.DestDelayTime;
            if(skillData.BaseData.DestLastTime >= 0)
            	destEffectLastTime = skillData.BaseData.DestLastTime;

	        if(skillData.BaseData.MapDelayTime >= 0)
	        	mapEffectDelayTime = skillData.BaseData.MapDelayTime;
            if(skillData.BaseData.MapLastTime >= 0)
            	mapEffectLastTime = skillData.BaseData.MapLastTime;
            
            if(skillData.BaseData.NumEffectDelayTime >= 0)
            	destNumDelayTime = skillData.BaseData.NumEffectDelayTime;
            
            if(skillData.BaseData.HPEffectDelayTime >= 0)
            	hpDelayTime = skillData.BaseData.HPEffectDelayTime;
            
            if(skillData.BaseData.SrcMapEffectDelayTime >= 0)
            	srcMapEffectDelayTime = skillData.BaseData.SrcMapEffectDelayTime;
            if(skillData.BaseData.SrcMapEffectLastTime >= 0)
            	srcMapEffectLastTime = skillData.BaseData.SrcMapEffectLastTime;
            	
            if(skillData.BaseData.DestMapEffectDelayTime >= 0)
            	destMapEffectDelayTime = skillData.BaseData.DestMapEffectDelayTime;
            if(skillData.BaseData.DestMapEffectLastTime >= 0)
            	destMapEffectLastTime = skillData.BaseData.DestMapEffectLastTime;
				
			if(skillData.BaseData.TurnActionTime >= 0)
				turnActionTime = skillData.BaseData.TurnActionTime;
        }

		if(act)
		{	
		    // Front-action skills switch to the -1 mode, which waits on WaitEffectNum at the end.
		    infiniteFactor = InfiniteFactor;
			WaitEffectNum = 0;

		    if(skillData && CheckSkillShow(skillID,skillData)) {
		    	infiniteFactor = -1;
		    	WaitEffectNum = -1;
	    	}

		    // Skill id -1 marks a state turn: the stun action replaces any skill action, and both
		    // the action and the turn wait last StunLastTime.
		    if(skillID == -1)//state effect
		    {        
		        actName = DefaultStunActionName;
		        turnActionTime = StunLastTime;
		        srcActionLastTime = StunLastTime;
		    }
			
			int srcCardShowID = -1;
			FinalCast = false;
			FinalClassID = -1;
			FinalCastSkillData = null;
		        
            // Started before the front show so that its returned card id can pick the picture set.
            srcCardShowID = ShowObjectAction(srcObj,actName,srcActionDelayTime*DelayFactor,srcActionLastTime*DelayFactor,true,-1);
	        
	        BattleCardControl control = srcObj.GetComponent(typeof(BattleCardControl)) as BattleCardControl;
	        // The front show needs both an audio manager and a front-action skill.
	        if(AudioMgr && WaitEffectNum == -1)
	        	StartFrontShow(control,srcCardShowID);

            StartCoroutine(control.SetSP(srcSP,0));

			// FinalCast was reset just above with no yield since, so it is true here only if it
			// was set during ShowObjectAction, StartFrontShow or SetSP.
			if(FinalCast)
			{
				control.ProcessPowerValue(true,_TurnNum);
				FinalClassID = control.CardClass;
				FinalCastSkillData = skillData;
				FinalCastShowID = srcCardShowID;
				FinalCastShowTex = (Texture2D)control.CardAnimationControl.FullShowObject.renderer.material.mainTexture;
				AudioMgr.CastShowCardVoice(srcCardShowID, 9);
				// Gives the final cast FinalCastTime before the effects start; DelayFactor does
				// not apply.
				yield return new WaitForSeconds(FinalCastTime);
			}
			FinalCast = false;
			FinalCastSkillData = null;
		}
        
        // Acting source effects sit on the source card; preparation runs, which need no card, use
        // the map effect position.
        StartCoroutine(_EffectManager.AddTypeEffect(srcEffectName,"SrcEffect",(act ? srcObj.transform.position : MapEffectPosition),srcEffectDelayTime*DelayFactor,srcEffectLastTime*DelayFactor,infiniteFactor,srcDown,act));
        StartCoroutine(_EffectManager.AddTypeEffect(mapEffectName,"MapEffect",MapEffectPosition,mapEffectDelayTime*DelayFactor,mapEffectLastTime*DelayFactor,infiniteFactor,srcDown,act));
		
		Vector3 srcMapPosition = MapEffectPosition;
		Vector3 destMapPosition = MapEffectPosition;
		
		if(srcPos < 7)
		{
			srcMapPosition += DownMapEffectAddPosition;
			destMapPosition += UpMapEffectAddPosition;
		}
		else {
			destMapPosition += DownMapEffectAddPosition;
			srcMapPosition += UpMapEffectAddPosition;
		}
		
        StartCoroutine(_EffectManager.AddTypeEffect(srcMapEffectName,"MapEffect",srcMapPosition,srcMapEffectDelayTime*DelayFactor,srcMapEffectLastTime*DelayFactor,infiniteFactor,srcDown,act));
        StartCoroutine(_EffectManager.AddTypeEffect(destMapEffectName,"MapEffect",destMapPosition,destMapEffectDelayTime*DelayFactor,destMapEffectLastTime*DelayFactor,infiniteFactor,srcDown,act));
        
        for(int i = 0; i < destNum; i++)
        {
			yield return null;//for final cast delay
			
            // Each target, null ones included, costs one frame because of the yield above.
            Array destEffectArr = destDataArr[i] as Array;
            if(destEffectArr == null)
            {
            	continue;
            }
			
            int destPos = (int)destEffectArr[0];
			int destEffectID = (int)destEffectArr[1];
            int destEffectParam1 = (int)destEffectArr[2];
            int destEffectParam2 = (int)destEffectArr[3];
			
			int exShowID = -1;//index from 4
			if(destEffectArr.length >= 5)
				exShowID = (int)destEffectArr[4];
			float exFT = -1;//index from 5
			if(destEffectArr.length >= 6)
				exFT = System.Convert.ToSingle(destEffectArr[5]);

            // A positive value 1 clears exFT, so such targets get -1.
            if(destEffectParam1 > 0) exFT = -1;//check heal type
			
            // When acting, a target with no card under its current wave is skipped entirely,
            // including its HP change.
            GameObject destObj = GetBattleCardObject(destPos);
            if(act && destObj == null)
            {
                continue;
            }

            string doBulletName = bulletName;
            string doDestActName = destActName;
            string doDestEffectName = destEffectName;
            bool doShow = true;
            
            bool onEx = false;
            
            // The target action group is picked by the target's side, the first name for positions
            // 1 to 6.
            if(skillData && skillData.BaseData.DestActionNameGroup.Length >= 2)
				if(destPos < 7) doDestActName = skillData.BaseData.DestActionNameGroup[0];
				else doDestActName = skillData.BaseData.DestActionNameGroup[1];
			
            // A replacement skill id swaps in that skill's bullet, target action and target
            // effect. Its timings overwrite the shared locals, so they also hold for later targets
            // of this action. An id with no skill data hides the bullet, action and effect but
            // still applies the numbers and the HP change.
            if(exShowID > -1)
            {
            	SkillData exSkillData = _SkillManager.GetSkillData(exShowID);
            	if(exSkillData)
            	{
		            doBulletName = exSkillData.BaseData.BulletEffectName;
		            doDestActName = exSkillData.BaseData.DestActionName;
		            doDestEffectName = exSkillData.BaseData.DestEffectName;
            		if(exSkillData.BaseData.NumEffectDelayTime >= 0)
            			destNumDelayTime = exSkillData.BaseData.NumEffectDelayTime;
            		if(exSkillData.BaseData.HPEffectDelayTime >= 0)
            			hpDelayTime = exSkillData.BaseData.HPEffectDelayTime;
            		if(exSkillData.BaseData.DestDelayTime >= 0)
            			destEffectDelayTime = exSkillData.BaseData.DestDelayTime;
            		if(exSkillData.BaseData.DestLastTime >= 0)
            			destEffectLastTime = exSkillData.BaseData.DestLastTime;
            		if(exSkillData.BaseData.BulletDelayTime >= 0)
            			bulletDelayTime = exSkillData.BaseData.BulletDelayTime;
            		if(exSkillData.BaseData.BulletLastTime >= 0)
            			bulletLastTime = exSkillData.BaseData.BulletLastTime;
            		if(exSkillData.BaseData.DestActionDelayTime >= 0)
            			destActionDelayTime = exSkillData.BaseData.DestActionDelayTime;
            		if(exSkillData.BaseData.DestActionLastTime >= 0)
            			destActionLastTime = exSkillData.BaseData.DestActionLastTime;

		            if(exSkillData.BaseData.DestActionNameGroup.Length >= 2)
						if(destPos < 7) doDestActName = exSkillData.BaseData.DestActionNameGroup[0];
						else doDestActName = exSkillData.BaseData.DestActionNameGroup[1];
            	}
            	else {
					doShow = false;
                }
            	onEx = true;
            }
            
			if(doShow)
			{
                StartCoroutine(ShowBulletAction(doBulletName,srcPos,destPos,0,bulletDelayTime*DelayFactor,bulletLastTime*DelayFactor,act));

				if(act)
				{
		            // With no target action name, the default hit plays only for targets without a
		            // replacement skill; a replacement skill with no name plays no action.
		            if(doDestActName == string.Empty && !onEx)//default dest action
		            	ShowObjectAction(destObj,DefaultHitActionName,destActionDelayTime*DelayFactor,destActionLastTime*DelayFactor,false,exFT);
		            else if(doDestActName != string.Empty)
		           		ShowObjectAction(destObj,doDestActName,destActionDelayTime*DelayFactor,destActionLastTime*DelayFactor,false,exFT);
	           	}
           		StartCoroutine(_EffectManager.AddTypeEffect(doDestEffectName,"DestEffect",(act ? destObj.transform.position : MapEffectPosition),destEffectDelayTime*DelayFactor,destEffectLastTime*DelayFactor,infiniteFactor,srcDown,act));
        	}
        	
        	// Numbers and the HP change apply whether or not doShow is set, with value 1 passed to
        	// AddHP.
        	if(act)
        	{
		        StartCoroutine(_EffectManager.CreateNumberEffect(destEffectParam1,destEffectParam2,destObj.transform.position,destNumDelayTime*DelayFactor,DestNumEffectLastTime*DelayFactor,infiniteFactor));
		        
				BattleCardControl destControl = destObj.GetComponent(typeof(BattleCardControl)) as BattleCardControl;
				StartCoroutine(destControl.AddHP(destEffectParam1,hpDelayTime*DelayFactor));
			}
        }
        // Preparation runs end here without waiting or touching the lock.
        if(!act) yield break;

        float stayTime = turnActionTime;

        // A positive factor waits the turn time (at least 0.1 second, times DelayFactor), 0
        // releases the lock at once, and a negative factor waits for WaitEffectNum to rise from -1
        // and fall back to 0, then waits half the turn time.
        if(infiniteFactor > 0)
        {
            if(stayTime < 0.1f) stayTime = 0.1f;
			yield return new WaitForSeconds(stayTime*DelayFactor);
        }
        else if(infiniteFactor < 0)//wait effect end
        {
        	while(WaitEffectNum < 0)//wait effect start
	            yield return null;
        	while(WaitEffectNum > 0)//wait for effect complete
	            yield return null;
			yield return new WaitForSeconds(stayTime*DelayFactor*0.5f);
        }
        
		_OnAction = false;
        yield break;
    }

    /// <summary>
    /// Keeps starting actions while none is running, so actions that finish without yielding play
    /// back to back within one call. The loop stops once an action waits, ProcResult changes the
    /// stat, or FinalCast is set.
    /// </summary>
    public virtual void ProcTurn()
    {
        if(_TurnDataQueue==null || _BattleStat!=1)
            return;

        while(!_OnAction && _BattleStat==1 && !FinalCast)
			StartCoroutine(ProcAction());
    }

    /// <summary>
    /// Replaces the turn queue with one fixed turn of nine actions in the layout ProcessAction
    /// reads, each with a null first element so none is a wave change; it creates no cards and
    /// leaves the counters as they are.
    /// </summary>
    public virtual void PrepareData()
    {
        Array srcFirst = new Array();
        srcFirst[0] = 11;
        srcFirst[1] = 0;
        srcFirst[2] = 0;
        srcFirst[3] = 1;
        
        Array destFirst = new Array();
        destFirst[0] = 12;
        destFirst[1] = 0;
        destFirst[2] = 20;
        destFirst[3] = 0;
        
        Array destSecond = new Array();
        destSecond[0] = 10;
        destSecond[1] = 0;
        destSecond[2] = -51;
        destSecond[3] = 0;

        Array dataResultDest = new Array();
        dataResultDest[0] = srcFirst;
        dataResultDest[1] = destFirst;
        dataResultDest[2] = destSecond;

        Array dataResult = new Array();
        dataResult[0] = null;
        dataResult[1] = 1;
        dataResult[2] = 0;
        dataResult[3] = dataResultDest;
        dataResult[4] = 0;
        
        Array turnDataArr = new Array();
        turnDataArr.push(dataResult);
        turnDataArr.push(dataResult);
        turnDataArr.push(dataResult);
        turnDataArr.push(dataResult);
        turnDataArr.push(new Array(null,2,1,new Array(new Array(7,0,0,1),new Array(8,0,-30,0),new Array(9,0,-51,0)),0));
        turnDataArr.push(new Array(null,7,2,new Array(new Array(7,0,20,0),new Array(8,0,20,0),new Array(9,0,20,0)),0));
        turnDataArr.push(new Array(null,2,1,new Array(new Array(7,0,-80,0),new Array(8,0,-40,0),new Array(9,0,-100,0)),0));
        turnDataArr.push(new Array(null,7,2,new Array(new Array(7,0,20,0),new Array(8,0,20,0),new Array(9,0,40,0)),0));        
        turnDataArr.push(new Array(null,7,2,new Array(new Array(7,0,20,0),new Array(8,0,20,0),new Array(9,0,20,0)),0));

        _TurnDataQueue = new Array();
        _TurnDataQueue.push(turnDataArr);

        _OnAction = false;
    }
	
	public virtual void SetPause(bool pause)
	{
		_OnPause = pause;
	}
	
	public virtual bool GetPause()
	{
		return _OnPause;
	}

    /// <summary>
    /// Starts a battle with no callback.
    /// </summary>
    public virtual void StartBattle()
    {
    	StartCoroutine(StartBattle(null));
    }
    
    /// <summary>
    /// Clears the previous board and dictionary, builds the cards and turn data, and runs the
    /// preparation pass. One frame later it sets stat 1 and resets the clock, but the battle stays
    /// paused until SetPause(false) is called.
    /// </summary>
    public virtual IEnumerator StartBattle(System.Action<Array> func)
    {
    	this.BackFunc = func;
    	ClearAllBattleObj();
        CardPosDict.Clear();
        PrepareBattleObject();
		PrepareAllEffect();
		yield return null;
        _BattleStartTime = Time.time;
        _BattleTime = 0;
        _BattleStat = 1;
	    BonusScore = 0;
	    FinalCast = false;
	    _OnHelp = false;
        SetPause(true);
    }
    
    /// <summary>
    /// With a null control, hides the front show. Otherwise it dresses the front show with the
    /// pictures of the card whose id is showID and with the acting card's area, class and star
    /// frames, then shows it and records the start time for UpdateFrontShow.
    /// </summary>
    public virtual void StartFrontShow(BattleCardControl control,int showID)
    {
    	if(this.FrontShowObject == null)
    		return;
    		
    	if(control == null) {
    		FrontShowObject.renderer.enabled = false;
    		if(FrontShowAnim) FrontShowAnim.SetBool("Play",false);
    	}
    	else
    	{
	    	// The card object must carry a CardData, whose picture arrays are read below.
	    	GameObject cardObj = _CardManager.GetCardObject(showID);
	    	CardData data = cardObj.GetComponent(typeof(CardData)) as CardData;
	    	Texture2D cardFront = null;
	    	if(cardObj.renderer) cardFront = cardObj.renderer.material.mainTexture as Texture2D;
	    	Texture2D cardImg = null;
	    	Texture2D cardFrame = null;
	    	Vector2 defCardSize = new Vector2(0,0);
	    	Vector2 cardSizeMain = new Vector2(0,0);
	    	Vector2 cardZeroPos = new Vector2(0,0);
	        if(data) {
	            if(data.CardFrontSizeArr.Length>0) cardSizeMain = data.CardFrontSizeArr[0];
	            if(data.CardFrontZeroPosArr.Length>0) cardZeroPos = data.CardFrontZeroPosArr[0];
	            if(_CardManager.DefaultCardSizeArr.Length>0) defCardSize = _CardManager.DefaultCardSizeArr[0];
	    	}
	        // With three or more picture names, the front, image and frame come from CardData and
	        // replace the renderer's texture.
	        if(data.CardPicNameArr.Length>=3) {
	    		cardFront = data.GetCardPicArr(0);
	    		cardImg = data.GetCardPicArr(1);
	    		cardFrame = data.GetCardPicArr(2);
	    	}
	    	
	    	Texture2D cardEffect = null;
	    	Texture2D cardTitle = null;
		    if(data.CardEffectPicNameArr.Length >= 2) {
				cardEffect = data.GetCardEffectPicArr(0);
				cardTitle = data.GetCardEffectPicArr(1);
			}
			
			Texture2D cardFrontF = null;
			Texture2D cardFrontB = null;
			if(data.CardFrontPicNameArr.Length >= 2) {
				cardFrontF = data.GetCardFrontPicArr(0);
				cardFrontB = data.GetCardFrontPicArr(1);
			}
	    	
	        this.FrontShowObject.renderer.material.mainTexture = cardFront;
            
            Vector2 sizeScale = new Vector2(1,1);
            Vector3 showSize = new Vector3(0,0,1);
            Vector2 showPosition = new Vector2(0,0);
            if(this.FrontShowObject) {
                showSize = defCardSize;
            	sizeScale = new Vector2(1,1);
            	// Scales the texture so the card's main size maps onto the default size; for
            	// example a default width of 512 and a card width of 1024 give an x scale of 0.5.
            	if(cardSizeMain.x > 0 && showSize.x > 0)
            		sizeScale.x = showSize.x / cardSizeMain.x;
            	if(cardSizeMain.y > 0 && showSize.y > 0)
            		sizeScale.y = showSize.y / cardSizeMain.y;
            	
        		FrontShowObject.renderer.material.SetTextureScale ("_MainTex", sizeScale);
        		
        		//zeroPos
        		if(cardZeroPos.x != 0 && showSize.x > 0)
        			showPosition.x = -cardZeroPos.x/showSize.x;
        		if(cardZeroPos.y != 0 && showSize.y > 0)
        			showPosition.y = -cardZeroPos.y/showSize.y;
        		// The offset is minus the zero position over the shown size on each axis; for
        		// example an x zero position of 100 with a width of 512 gives about -0.195.
        		FrontShowObject.renderer.material.SetTextureOffset("_MainTex",showPosition);
            }
            
            // Area, class and star pictures come from the acting card's control, not from the card
            // found by showID.
            Texture2D areaTex = _CardInfoManager.GetAreaPic(control.CardArea,0);
            Texture2D classTex = _CardInfoManager.GetClassPic(control.CardClass);
            Texture2D starTexMain = _CardInfoManager.GetFramePic(control.CardStar,0,false);
            Texture2D starTexFront = _CardInfoManager.GetFramePic(control.CardStar,0,true);
             
	        Transform tranSub = this.FrontShowObject.transform.Find("Sub");
	        if(tranSub != null) {
	            tranSub.gameObject.renderer.material.mainTexture = cardImg;
	            
		        Transform tranSubEffect = tranSub.Find("Effect");
		        if(tranSubEffect != null)
			        if(cardTitle) {
	                    tranSubEffect.gameObject.SetActive(true);
			            tranSubEffect.gameObject.renderer.material.mainTexture = cardTitle;
			        }
	                else {
	                    tranSubEffect.gameObject.SetActive(false);
			            tranSubEffect.gameObject.renderer.material.mainTexture = null;
	                }
	        }
	        
	        Transform tranHead = this.FrontShowObject.transform.Find("Head");
	        if(tranHead != null)
	            tranHead.gameObject.renderer.material.mainTexture = cardFrame;
	            
            Transform tranBack = this.FrontShowObject.transform.Find("Back");
            if(tranBack != null)
                tranBack.gameObject.renderer.material.mainTexture = areaTex;
	            
            Transform tranFrame = this.FrontShowObject.transform.Find("Frame");
            if(tranFrame != null)
                tranFrame.gameObject.renderer.material.mainTexture = starTexMain;
	            
            Transform tranFrontFrame = this.FrontShowObject.transform.Find("Front Frame");
            if(tranFrontFrame != null)
                tranFrontFrame.gameObject.renderer.material.mainTexture = starTexFront;

            Transform tranClass = this.FrontShowObject.transform.Find("Class");
            if(tranClass != null)
                tranClass.gameObject.renderer.material.mainTexture = classTex;

            // The Effect and Front children are both shown only when an effect picture exists.
            Transform tranEffect = this.FrontShowObject.transform.Find("Effect");
            if(tranEffect != null)
                if(cardEffect) {
                    tranEffect.gameObject.SetActive(true);
                    tranEffect.gameObject.renderer.material.mainTexture = cardEffect;
                }
                else tranEffect.gameObject.SetActive(false);
                
            Transform tranFront = this.FrontShowObject.transform.Find("Front");
            if(tranFront != null)
                if(cardEffect) {
                    tranFront.gameObject.SetActive(true);
                    tranFront.gameObject.renderer.material.mainTexture = cardFrontF;
                }
                else tranFront.gameObject.SetActive(false);
                
	        this.FrontShowObject.renderer.enabled = true;
			if(FrontShowAnim) FrontShowAnim.SetBool("Play",true);
	    	this.FrontShowStartTime = Time.time;
    	}
    }
    
    /// <summary>
    /// Hides the front show once FrontShowTime has passed. DoUpdate runs every 0.2 seconds and
    /// skips while paused, so a 1.2 second show closes between 1.2 and 1.4 seconds after it starts
    /// unless the battle is paused.
    /// </summary>
    public virtual void UpdateFrontShow()
    {
        if(_BattleStat != 1 || FrontShowObject == null || FrontShowObject.renderer.enabled == false) return;
		
        float showTime = Time.time - FrontShowStartTime;
        if(showTime > this.FrontShowTime)
            this.StartFrontShow(null,-1);
    }

	/// <summary>
	/// Starts the 0.2 second update loop, moves the preset map by MapAddPosition, caches and hides
	/// the template card, and records the front show's size.
	/// </summary>
	public virtual void Start()
	{
		StartCoroutine(TimeUpdate(0.2f));

        if(this.MapSetObj) {
			this.MapSetObj.transform.localPosition = this.MapSetObj.transform.localPosition + this.MapAddPosition;
        }
		if(_BaseBattleCard == null) {
			_BaseBattleCard = GameObject.Find(CardDefaultObjectName);
   		}
		_BaseBattleCard.SetActive(false);
		        
		if(FrontShowObject)
		    FrontShowSize = new Vector2(FrontShowObject.transform.localScale.x,FrontShowObject.transform.localScale.y);
        

        OnPos = 1;
	}
	
    /// <summary>
    /// Calls DoUpdate every tick seconds in place of a per-frame Update; the loop itself never
    /// exits.
    /// </summary>
    public virtual IEnumerator TimeUpdate(float tick)
    {
        while(true)
        {
            yield return new WaitForSeconds(tick);
            
            DoUpdate();
        }
    }
	
	/// <summary>
	/// Does nothing before the first battle, while paused or while help is on. Turns begin only
	/// after WaitBattleStartTime times DelayFactor, for example 2 seconds at factor 1, counted from
	/// StartBattle with paused time included.
	/// </summary>
	public virtual void DoUpdate() {
        if(_BattleStat == 0) return;
        if(_OnPause || _OnHelp) return;
	
        UpdateFrontShow();
        
		_BattleTime = Time.time - _BattleStartTime;

        if(_BattleTime > this.WaitBattleStartTime*DelayFactor)
            ProcTurn();
	}
	
	public virtual void Main () {}
	
}
