/*
 * Holds one battle card's stats and pictures, places it on the battlefield and keeps its HP, SP
 * and the shared power totals in step. PrepareData must run first: it splits the card id, reads
 * power and card info, loads every texture layer from the card manager and finds the animation, HP
 * and SP objects by name, then parks the card at FadePosition. InitCard then shows the card once,
 * when the battle stat equals CardStat: it moves the card, builds its model, sizes each texture
 * layer on the animation control's display objects and starts the HP and SP bars. AddHP and SetSP
 * are delayed coroutines that do nothing until the card is shown. AddHP also spawns gold and
 * updates Battle.FirstPowerValues or SecondPowerValues, where index 0 is attack and 1 is defense,
 * and positions below 7 count for the first side.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public  class BattleCardControl : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Combined id that PrepareData splits into CardID (remainder by 1000) and Boss (the
	/// thousands). For example 3045 gives CardID 45 and Boss 3.
	/// </summary>
	public  int DataCardID ;

	/// <summary>
	/// Index into Battle.BossScale, BossFrontShow and BossBackShow; 0 means no boss scaling or
	/// overlays are applied.
	/// </summary>
	public  int Boss ;

	/// <summary>
	/// Positions below 7 add to the first side's power totals and the rest to the second; only
	/// positions above 6 drop gold. It is also part of the names used to find this card's scene
	/// objects.
	/// </summary>
	public  int CardPos ;

	public  int CardID ;

	/// <summary>
	/// CardStar, CardArea and CardClass stay -1 unless cardInfo has at least three entries, and
	/// they pick the frame, back and class pictures.
	/// </summary>
	public  int CardStar = -1;

	public  int CardArea = -1;

	public  int CardClass = -1;

	/// <summary>
	/// Per-slot action numbers from the optional fourth cardInfo entry; more than one entry makes
	/// an attack spend only half its power.
	/// </summary>
	public  UnityScript.Lang.Array CardArrange ;

	public  int MaxHP ;

	/// <summary>
	/// InitCard shows the card only when the battle stat passed in equals this value; it also ends
	/// the HP, SP and animation object names.
	/// </summary>
	public  int CardStat ;

	/// <summary>
	/// Shown position, used once InitCard accepts the stat.
	/// </summary>
	public  UnityEngine.Vector3 OrigPosition = new  UnityEngine.Vector3(0,0,0);

	/// <summary>
	/// Parking position used after PrepareData and while the stat does not match.
	/// </summary>
	public  UnityEngine.Vector3 FadePosition = new  UnityEngine.Vector3(0,0,0);

	/// <summary>
	/// SP bar maximum; SetSP's rage thresholds of 10 and 20 are measured against this scale.
	/// </summary>
	public  int MaxSP = 20;

	/// <summary>
	/// Base attack from powerInfo[0]; NowPowerAttack is the part still counted in the side's attack
	/// total.
	/// </summary>
	public  int PowerAttack ;

	/// <summary>
	/// Base defense from powerInfo[1]; NowPowerDefense is the part, scaled by remaining HP,
	/// currently counted in the side's defense total.
	/// </summary>
	public  int PowerDefense ;

	public  int NowPowerAttack ;

	public  int NowPowerDefense ;

	/// <summary>
	/// Set only by InitCard once the card is shown; PrepareData clears it, and AddHP, SetSP and a
	/// second InitCard do nothing while it is false or true respectively.
	/// </summary>
	public  bool CardInvoked ;

	public  UnityEngine.Texture2D CardTexture ;

	/// <summary>
	/// Each picture layer has a default size, its own size and a zero position; InitCard sets
	/// texture scale to default divided by size and offset to minus zero position divided by
	/// default. A zero size or default leaves that axis at scale 1.
	/// </summary>
	public  UnityEngine.Vector2 CardDefaultSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardZeroPos = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Texture2D CardEffectTexture ;

	public  UnityEngine.Vector2 CardEffectDefaultSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardEffectSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardEffectZeroPos = new  UnityEngine.Vector2(0,0);

	/// <summary>
	/// Front overlay layer; PrepareData leaves its texture null when fewer than two pictures exist,
	/// which makes InitCard hide the front object.
	/// </summary>
	public  UnityEngine.Texture2D CardFrontTexture ;

	public  UnityEngine.Vector2 CardFrontDefaultSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardFrontSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardFrontZeroPos = new  UnityEngine.Vector2(0,0);

	/// <summary>
	/// Full-card picture layer; unlike the effect and front layers it always gets a texture, from
	/// the picture list or from the card object's material.
	/// </summary>
	public  UnityEngine.Texture2D CardFullTexture ;

	public  UnityEngine.Vector2 CardFullDefaultSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardFullSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardFullZeroPos = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Texture2D CardFullEffectTexture ;

	public  UnityEngine.Vector2 CardFullEffectDefaultSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardFullEffectSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardFullEffectZeroPos = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Texture2D CardFullFrontTexture ;

	public  UnityEngine.Vector2 CardFullFrontDefaultSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardFullFrontSize = new  UnityEngine.Vector2(0,0);

	public  UnityEngine.Vector2 CardFullFrontZeroPos = new  UnityEngine.Vector2(0,0);

	/// <summary>
	/// Back, frame and class pictures come from the CardDataInfo passed to PrepareData and are null
	/// without one.
	/// </summary>
	public  UnityEngine.Texture2D CardBackTexture ;

	public  UnityEngine.Texture2D CardFrameTexture ;

	public  UnityEngine.Texture2D CardClassTexture ;

	public  UnityEngine.GameObject CardAnimationObject ;

	public  UnityEngine.GameObject HpObject ;

	public  UnityEngine.GameObject SpObject ;

	/// <summary>
	/// Model prefab from the card data; InitCard clones it into BattleModel and then clears this
	/// field so it is cloned only once.
	/// </summary>
	public  UnityEngine.GameObject ModelObject ;

	public  UnityEngine.GameObject BattleModel ;

	public  BattleCardAnimationControl CardAnimationControl ;

	public  BattleHpControl HpControl ;

	/// <summary>
	/// SP reuses the HP bar component, so SP values go through its SetHP and InitData.
	/// </summary>
	public  BattleHpControl SpControl ;

	public  BattleCore Battle ;

	/// <summary>
	/// Gold drops also need this flag besides battle stat 1.
	/// </summary>
	public  bool UseGoldObject ;

	/// <summary>
	/// Drops a gold coin when this card takes a big hit; addNum is the HP change, so damage is
	/// negative.
	/// </summary>
	public virtual   void  CreateGold ( int  addNum ) 
	{
		if ( Battle.GetStat (  )  != 1 || ! this.UseGoldObject ) 
		{
			return;
		}
		// Returns unless the damage is at least a tenth of MaxHP and the card sits at position 7
		// or higher. With MaxHP 500, addNum -40 gives 40 < 50 and no gold, while -60 drops a coin.
		if ( -addNum < 0.1f * this.MaxHP || this.CardPos <= 6 ) 
		{
			return;
		}
		// The coin is cloned from a scene object named "Gold"; without one nothing is spawned.
		UnityEngine.GameObject goldObjectTemp = UnityEngine.GameObject.Find ( "Gold" ) ;
		if ( goldObjectTemp != null ) 
		{
			UnityEngine.GameObject goldObject;
			goldObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(goldObjectTemp);
			goldObject.name = "gold coin";
			goldObject.transform.parent = this.Battle.BattleRootObj.transform;
			goldObject.transform.localPosition = this.transform.localPosition;
			UnityEngine.Vector3 tempPosition = goldObject.transform.localPosition;
			// Moves the coin 5 units in z from the card's local position.
			tempPosition.z = (goldObject.transform.localPosition.z + 5);
			goldObject.transform.localPosition = tempPosition;
			BattleGold goldEffect;
			goldEffect = goldObject.GetComponent<BattleGold>();
			if ( goldEffect != null ) 
			{
				// The coin's coroutine runs on this card's component, so it stops if this card's
				// object is destroyed first.
				base.StartCoroutine_Auto( goldEffect.AddValue( addNum, this.Battle ) );
			}
		}
	}

	/// <summary>
	/// Keeps the side's shared attack and defense totals in line with this card. With src true the
	/// card has just attacked and spends attack power; with src false its defense is rescaled to
	/// its remaining HP.
	/// </summary>
	public virtual   void  ProcessPowerValue ( bool src, int  turn ) 
	{
		if ( src )
		{
			// A card with more than one arranged action spends half its base attack, rounded down
			// by integer division (7 gives 3), and keeps the rest.
			if ( this.CardArrange != null && this.CardArrange.length > 1 ) 
			{
				this.NowPowerAttack -= (this.PowerAttack / 2);
				if ( this.CardPos < 7 ) 
				{
					this.Battle.FirstPowerValues [ 0 ] = ( this.Battle.FirstPowerValues [ 0 ] - this.PowerAttack / 2 );
				}
				else
				{
					this.Battle.SecondPowerValues [ 0 ] = ( this.Battle.SecondPowerValues [ 0 ] - this.PowerAttack / 2 );
				}
			}
			else
			{
				// With one action or none, all attack is spent at once and the side total drops by
				// the full base attack.
				this.NowPowerAttack = 0;
				if ( this.CardPos < 7 ) 
				{
					this.Battle.FirstPowerValues [ 0 ] = ( this.Battle.FirstPowerValues [ 0 ] - this.PowerAttack );
				}
				else
				{
					this.Battle.SecondPowerValues [ 0 ] = ( this.Battle.SecondPowerValues [ 0 ] - this.PowerAttack );
				}
			}
		}
		else
		{
			int powerDefense = 0;
			// Defense shrinks with HP and is floored: HP 30 of 120 with PowerDefense 50 gives 0.25
			// × 50 = 12.5, so 12.
			powerDefense =  UnityEngine.Mathf.FloorToInt ( (float)((1f * this.HpControl.HP / this.HpControl.MaxHP) * this.PowerDefense) ) ;
			// Only the change from the last counted value is applied, so the side total stays the
			// sum of each card's current defense.
			int powerDefenseAdd = ( powerDefense - this.NowPowerDefense );
			if ( this.CardPos < 7 ) 
			{
				this.Battle.FirstPowerValues [ 1 ] = ( this.Battle.FirstPowerValues [ 1 ] + powerDefenseAdd );
			}
			else
			{
				this.Battle.SecondPowerValues [ 1 ] = ( this.Battle.SecondPowerValues [ 1 ] + powerDefenseAdd );
			}
			// A dead card removes whatever attack it still counts; zeroing NowPowerAttack keeps a
			// later call from removing it twice.
			if ( this.HpControl.HP <= 0 ) 
			{
				if ( this.CardPos < 7 ) 
				{
					this.Battle.FirstPowerValues [ 0 ] = ( this.Battle.FirstPowerValues [ 0 ] - this.NowPowerAttack );
				}
				else
				{
					this.Battle.SecondPowerValues [ 0 ] = ( this.Battle.SecondPowerValues [ 0 ] - this.NowPowerAttack );
				}
				this.NowPowerAttack = 0;
			}
			this.NowPowerDefense = powerDefense;
		}
	}

	/// <summary>
	/// Waits delayTime, then changes HP by addNum, drops gold, rescales defense and removes the
	/// card if its HP is gone.
	/// </summary>
	public virtual   System.Collections.IEnumerator  AddHP ( int  addNum, float  delayTime ) 
	{
		if ( ! this.CardInvoked ) 
		{
			yield break;
		}
		yield return new UnityEngine.WaitForSeconds(delayTime);
		// The card may be destroyed during the wait; Unity's object truth test is false for
		// destroyed objects, so the update is skipped then.
		if ( this && this.gameObject ) 
		{
			int leftHP = this.HpControl.AddHP (addNum);
			this.CreateGold ( addNum ) ;
			// Runs after the HP change so the defense is scaled from the new HP.
			this.ProcessPowerValue ( false, -1 ) ;
			if ( leftHP <= 0 ) 
			{
				// The half-second delay leaves time for effects on the dying card before it is
				// removed.
				UnityEngine.Object.Destroy ( this.gameObject, 0.5f ) ;
			}
		}
	}

	/// <summary>
	/// Waits delayTime, sets the SP bar to setNum and maps the value it returns to a rage level:
	/// below 10 is 0, 10 to 19 is 1, 20 and up is 2 (15 gives level 1).
	/// </summary>
	public virtual   System.Collections.IEnumerator  SetSP ( int  setNum, float  delayTime ) 
	{
		if ( ! this.CardInvoked ) 
		{
			yield break;
		}
		yield return new UnityEngine.WaitForSeconds(delayTime);
		if ( this && this.gameObject ) 
		{
			int nowSP = this.SpControl.SetHP (setNum);
			if ( nowSP < 10 ) 
			{
				this.CardAnimationControl.SetRage ( 0 ) ;
			}
			else if ( nowSP < 20 ) 
			{
				this.CardAnimationControl.SetRage ( 1 ) ;
			}
			else
			{
				this.CardAnimationControl.SetRage ( 2 ) ;
			}
		}
	}

	/// <summary>
	/// Loads everything the card needs before it is shown and leaves it parked and not invoked, so
	/// InitCard must follow.
	/// </summary>
	public virtual   void  PrepareData ( BattleCore  btCore, CardDataInfo  infoMgr, int  cardPos, int  cardID, UnityScript.Lang.Array  cardInfo, UnityScript.Lang.Array  powerInfo, int  maxHP, int  cardStat, UnityEngine.Vector3  origPos, UnityEngine.Vector3  fadePos ) 
	{
		this.CardPos = cardPos;
		this.DataCardID = cardID;
		this.CardID = ( this.DataCardID % 1000 );
		this.Boss = ( ( this.DataCardID - this.CardID ) / 1000 );
		this.MaxHP = maxHP;
		this.CardStat = cardStat;
		this.OrigPosition = origPos;
		this.FadePosition = fadePos;
		this.Battle = btCore;
		this.PowerAttack = 0;
		this.PowerDefense = 0;
		// Without two power values both base powers are 0, while NowPowerAttack and
		// NowPowerDefense keep their earlier values.
		if ( powerInfo != null && powerInfo.length >= 2 ) 
		{
			// The loosely typed array entries are converted to int at run time by the Boo runtime.
			this.PowerAttack = ( (System.Int32)Boo.Lang.Runtime.RuntimeServices.Coerce( powerInfo[ 0 ], typeof(System.Int32)) ) ;
			this.NowPowerAttack = ( (System.Int32)Boo.Lang.Runtime.RuntimeServices.Coerce( powerInfo[ 0 ], typeof(System.Int32)) ) ;
			this.PowerDefense = ( (System.Int32)Boo.Lang.Runtime.RuntimeServices.Coerce( powerInfo[ 1 ], typeof(System.Int32)) ) ;
			this.NowPowerDefense = ( (System.Int32)Boo.Lang.Runtime.RuntimeServices.Coerce( powerInfo[ 1 ], typeof(System.Int32)) ) ;
		}
		CardManager cardManager = (CardManager)UnityEngine.GameObject.Find ( Battle.GameCardManagerObjectName ).GetComponent ( typeof(CardManager) ) ;
		// The card object is looked up by the reduced CardID, so boss and normal versions share
		// card data.
		UnityEngine.GameObject cardObject = cardManager.GetCardObject ( CardID ) ;
		CardData cardData = (CardData)cardObject.GetComponent ( typeof(CardData) ) ;
		// Picture index 1 is the battle-size picture and index 0 the full picture; size entries
		// are copied only when their arrays are long enough, otherwise earlier values, zero by
		// default, stay and give scale 1.
		if ( cardData.CardPicNameArr.Length >= 3 ) 
		{
			this.CardTexture = cardData.GetCardPicArr (1) ;
			if ( cardData.CardSizeArr.Length > 1 ) 
			{
				this.CardSize = cardData.CardSizeArr [ 1 ];
			}
			if ( cardData.CardZeroPosArr.Length > 1 ) 
			{
				this.CardZeroPos = cardData.CardZeroPosArr [ 1 ];
			}
			if ( cardManager.DefaultCardSizeArr.Length > 1 ) 
			{
				this.CardDefaultSize = cardManager.DefaultCardSizeArr [ 1 ];
			}
			this.CardFullTexture = cardData.GetCardPicArr (0) ;
			if ( cardData.CardSizeArr.Length > 0 ) 
			{
				this.CardFullSize = cardData.CardSizeArr [ 0 ];
			}
			if ( cardData.CardZeroPosArr.Length > 0 ) 
			{
				this.CardFullZeroPos = cardData.CardZeroPosArr [ 0 ];
			}
			if ( cardManager.DefaultCardSizeArr.Length > 0 ) 
			{
				this.CardFullDefaultSize = cardManager.DefaultCardSizeArr [ 0 ];
			}
		}
		else
		{
			// Without three picture names both the small and full layers use the card object's own
			// material texture, with no size data.
			this.CardTexture = cardObject.renderer.material.mainTexture as UnityEngine.Texture2D;
			this.CardFullTexture = this.CardTexture;
		}
		// Effect and front layers need only two picture names; with fewer they are nulled so
		// InitCard hides their objects.
		if ( cardData.CardEffectPicNameArr.Length >= 2 ) 
		{
			this.CardEffectTexture = cardData.GetCardEffectPicArr (1) ;
			if ( cardData.CardEffectSizeArr.Length > 1 ) 
			{
				this.CardEffectSize = cardData.CardEffectSizeArr [ 1 ];
			}
			if ( cardData.CardEffectZeroPosArr.Length > 1 ) 
			{
				this.CardEffectZeroPos = cardData.CardEffectZeroPosArr [ 1 ];
			}
			if ( cardManager.DefaultCardSizeArr.Length > 1 ) 
			{
				this.CardEffectDefaultSize = cardManager.DefaultCardSizeArr [ 1 ];
			}
			this.CardFullEffectTexture = cardData.GetCardEffectPicArr (0) ;
			if ( cardData.CardEffectSizeArr.Length > 0 ) 
			{
				this.CardFullEffectSize = cardData.CardEffectSizeArr [ 0 ];
			}
			if ( cardData.CardEffectZeroPosArr.Length > 0 ) 
			{
				this.CardFullEffectZeroPos = cardData.CardEffectZeroPosArr [ 0 ];
			}
			if ( cardManager.DefaultCardSizeArr.Length > 0 ) 
			{
				this.CardFullEffectDefaultSize = cardManager.DefaultCardSizeArr [ 0 ];
			}
		}
		else
		{
			this.CardEffectTexture = null;
			this.CardFullEffectTexture = null;
		}
		if ( cardData.CardFrontPicNameArr.Length >= 2 ) 
		{
			this.CardFrontTexture = cardData.GetCardFrontPicArr (1) ;
			if ( cardData.CardFrontSizeArr.Length > 1 ) 
			{
				this.CardFrontSize = cardData.CardFrontSizeArr [ 1 ];
			}
			if ( cardData.CardFrontZeroPosArr.Length > 1 ) 
			{
				this.CardFrontZeroPos = cardData.CardFrontZeroPosArr [ 1 ];
			}
			if ( cardManager.DefaultCardSizeArr.Length > 1 ) 
			{
				this.CardFrontDefaultSize = cardManager.DefaultCardSizeArr [ 1 ];
			}
			this.CardFullFrontTexture = cardData.GetCardFrontPicArr (0) ;
			if ( cardData.CardFrontSizeArr.Length > 0 ) 
			{
				this.CardFullFrontSize = cardData.CardFrontSizeArr [ 0 ];
			}
			if ( cardData.CardFrontZeroPosArr.Length > 0 ) 
			{
				this.CardFullFrontZeroPos = cardData.CardFrontZeroPosArr [ 0 ];
			}
			if ( cardManager.DefaultCardSizeArr.Length > 0 ) 
			{
				this.CardFullFrontDefaultSize = cardManager.DefaultCardSizeArr [ 0 ];
			}
		}
		else
		{
			this.CardFrontTexture = null;
			this.CardFullFrontTexture = null;
		}
		if ( cardInfo != null && cardInfo.length >= 3 ) 
		{
			this.CardArea = ( (System.Int32)Boo.Lang.Runtime.RuntimeServices.Coerce( cardInfo[ 0 ], typeof(System.Int32)) ) ;
			this.CardClass = ( (System.Int32)Boo.Lang.Runtime.RuntimeServices.Coerce( cardInfo[ 1 ], typeof(System.Int32)) ) ;
			this.CardStar = ( (System.Int32)Boo.Lang.Runtime.RuntimeServices.Coerce( cardInfo[ 2 ], typeof(System.Int32)) ) ;
			// A fourth entry, when present, is the action arrangement array; otherwise CardArrange
			// keeps its earlier value.
			if ( cardInfo.length > 3 ) 
			{
				this.CardArrange = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce( cardInfo[ 3 ], typeof(UnityScript.Lang.Array));
			}
		}
		this.CardBackTexture = null;
		this.CardFrameTexture = null;
		this.CardClassTexture = null;
		if ( infoMgr != null ) 
		{
			this.CardBackTexture = infoMgr.GetAreaPic (CardArea, 1) ;
			this.CardClassTexture = infoMgr.GetClassPic (CardClass) ;
			this.CardFrameTexture = infoMgr.GetFramePic (CardStar, 1, false) ;
		}
		this.ModelObject = cardData.ModelObject;
		this.BattleModel = null;
		// An animation object already assigned is kept; otherwise it is found by name, e.g.
		// CardPos 3 and CardStat 1 give the prefix plus "3_1".
		if ( ! this.CardAnimationObject ) 
		{
			this.CardAnimationObject = UnityEngine.GameObject.Find ( this.Battle.AnimDefaultObjectName + this.CardPos + "_" + this.CardStat ) ;
		}
		this.CardAnimationControl = (BattleCardAnimationControl)CardAnimationObject.GetComponent ( typeof(BattleCardAnimationControl) ) ;
		this.HpObject = UnityEngine.GameObject.Find ( this.Battle.HPDefaultObjectName + this.CardPos + "_" + this.CardStat ) ;
		this.HpControl = (BattleHpControl)this.HpObject.GetComponent ( typeof(BattleHpControl) ) ;
		this.SpObject = UnityEngine.GameObject.Find ( this.Battle.SPDefaultObjectName + this.CardPos + "_" + this.CardStat ) ;
		this.SpControl = (BattleHpControl)this.SpObject.GetComponent ( typeof(BattleHpControl) ) ;
		this.CardAnimationControl.Battle = this.Battle;
		// Turns the HP bar's root to the camera's rotation so it faces the viewer.
		if ( this.Battle.BattleCamera != null ) 
		{
			UnityEngine.Transform hpTransformForCamera = UnityEngine.GameObject.Find ( this.Battle.HPRootDefaultObjectName + this.CardPos + "_" + this.CardStat ).transform;
			hpTransformForCamera.rotation = this.Battle.BattleCamera.transform.rotation;
		}
		this.gameObject.transform.position = this.FadePosition;
		this.CardInvoked = false;
	}

	/// <summary>
	/// Shows the card when nowStat equals CardStat, otherwise keeps it parked; once shown, later
	/// calls return at once.
	/// </summary>
	public virtual   void  InitCard ( int  nowStat ) 
	{
		if ( this.CardInvoked ) 
		{
			return;
		}
		if ( nowStat != this.CardStat ) 
		{
			this.CardInvoked = false;
			this.gameObject.transform.position = this.FadePosition;
		}
		else
		{
			this.gameObject.transform.position = this.OrigPosition;
			this.CardInvoked = true;
			if ( this.ModelObject != null ) 
			{
				this.BattleModel = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.ModelObject);
				this.BattleModel.tag = this.Battle.DefaultBattleObjTagName;
				this.BattleModel.transform.parent = this.CardAnimationControl.gameObject.transform;
				this.BattleModel.transform.localPosition = new  UnityEngine.Vector3(0,0,0);
				this.BattleModel.transform.localScale = new  UnityEngine.Vector3(1,1,1);
				this.BattleModel.transform.localRotation = this.gameObject.transform.localRotation;
				// Clearing the prefab keeps a later call from building a second model.
				this.ModelObject = null;
			}
			UnityEngine.Vector3 renderScale = new  UnityEngine.Vector3(1,1,1);
			// Boss cards multiply their current scale per axis by the boss entry; (1,1,1) with
			// (1.5,1.5,1) gives (1.5,1.5,1).
			if ( Boss > 0 && Battle.BossScale.Length > Boss ) 
			{
				renderScale = Battle.BossScale [ Boss ];
				float scaleTemp = this.gameObject.transform.localScale.x * renderScale.x;
				UnityEngine.Vector3 tempScale = this.gameObject.transform.localScale;
				tempScale.x = scaleTemp;
				this.gameObject.transform.localScale = tempScale;
				scaleTemp = this.gameObject.transform.localScale.y * renderScale.y;
				tempScale = this.gameObject.transform.localScale;
				tempScale.y = scaleTemp;
				this.gameObject.transform.localScale = tempScale;
				scaleTemp = this.gameObject.transform.localScale.z * renderScale.z;
				tempScale = this.gameObject.transform.localScale;
				tempScale.z = scaleTemp;
				this.gameObject.transform.localScale = tempScale;
			}
			UnityEngine.Texture2D bossFrontShow = null;
			if ( Boss > 0 && Battle.BossFrontShow.Length > Boss ) 
			{
				bossFrontShow = Battle.BossFrontShow [ Boss ];
			}
			// Each boss overlay object is shown only when the boss has a texture for it, and
			// hidden otherwise.
			if ( CardAnimationControl.BossFrontShowObject ) 
			{
				if ( bossFrontShow == null ) 
				{
					CardAnimationControl.BossFrontShowObject.SetActive ( false ) ;
				}
				else
				{
					CardAnimationControl.BossFrontShowObject.renderer.material.mainTexture = bossFrontShow;
					CardAnimationControl.BossFrontShowObject.SetActive ( true ) ;
				}
			}
			UnityEngine.Texture2D bossBackShow = null;
			if ( Boss > 0 && Battle.BossBackShow.Length > Boss ) 
			{
				bossBackShow = Battle.BossBackShow [ Boss ];
			}
			if ( CardAnimationControl.BossBackShowObject ) 
			{
				if ( bossBackShow == null ) 
				{
					CardAnimationControl.BossBackShowObject.SetActive ( false ) ;
				}
				else
				{
					CardAnimationControl.BossBackShowObject.renderer.material.mainTexture = bossBackShow;
					CardAnimationControl.BossBackShowObject.SetActive ( true ) ;
				}
			}
			UnityEngine.Vector2 textureScale = new  UnityEngine.Vector2(1,1);
			UnityEngine.Vector3 defaultSize = new  UnityEngine.Vector3(0,0,1);
			UnityEngine.Vector2 textureOffset = new  UnityEngine.Vector2(0,0);
			defaultSize = this.CardDefaultSize;
			textureScale = new  UnityEngine.Vector2(1,1);
			// Default (256,256) and size (512,256) give scale (0.5,1); zero position (64,0) with
			// default 256 gives offset x -0.25, and y stays 0.
			if ( ( this.CardSize.x > 0 && defaultSize.x > 0 ) ) 
			{
				textureScale.x = defaultSize.x / this.CardSize.x;
			}
			if ( ( this.CardSize.y > 0 && defaultSize.y > 0 ) ) 
			{
				textureScale.y = defaultSize.y / this.CardSize.y;
			}
			if ( this.CardZeroPos.x != 0 && defaultSize.x > 0 ) 
			{
				textureOffset.x = -this.CardZeroPos.x / defaultSize.x;
			}
			if ( this.CardZeroPos.y != 0 && defaultSize.y > 0 ) 
			{
				textureOffset.y = -this.CardZeroPos.y / defaultSize.y;
			}
			// Without a dedicated show object the main picture goes on the animation object's own
			// material.
			if ( this.CardAnimationControl.ShowObject ) 
			{
				this.CardAnimationControl.ShowObject.renderer.material.mainTexture = this.CardTexture;
				this.CardAnimationControl.ShowObject.renderer.material.SetTextureScale ( "_MainTex", textureScale ) ;
				this.CardAnimationControl.ShowObject.renderer.material.SetTextureOffset ( "_MainTex", textureOffset ) ;
			}
			else
			{
				this.CardAnimationObject.renderer.material.mainTexture = this.CardTexture;
				this.CardAnimationControl.gameObject.renderer.material.SetTextureScale ( "_MainTex", textureScale ) ;
				this.CardAnimationControl.gameObject.renderer.material.SetTextureOffset ( "_MainTex", textureOffset ) ;
			}
			// Each texture field is cleared once handed to its material, so the material is what
			// keeps it.
			this.CardTexture = null;
			if ( CardAnimationControl.EffectShowObject ) 
			{
				if ( this.CardEffectTexture == null ) 
				{
					CardAnimationControl.EffectShowObject.SetActive ( false ) ;
				}
				else
				{
					CardAnimationControl.EffectShowObject.SetActive ( true ) ;
					CardAnimationControl.EffectShowObject.renderer.material.mainTexture = this.CardEffectTexture;
					this.CardEffectTexture = null;
					defaultSize = this.CardEffectDefaultSize;
					textureScale = new  UnityEngine.Vector2(1,1);
					if ( ( this.CardEffectSize.x > 0 && defaultSize.x > 0 ) ) 
					{
						textureScale.x = defaultSize.x / this.CardEffectSize.x;
					}
					if ( ( this.CardEffectSize.y > 0 && defaultSize.y > 0 ) ) 
					{
						textureScale.y = defaultSize.y / this.CardEffectSize.y;
					}
					CardAnimationControl.EffectShowObject.renderer.material.SetTextureScale ( "_MainTex", textureScale ) ;
					// textureOffset is carried over from the previous layer. An axis whose zero
					// position is 0 keeps that earlier offset instead of resetting to 0.
					if ( this.CardEffectZeroPos.x != 0 && defaultSize.x > 0 ) 
					{
						textureOffset.x = -this.CardEffectZeroPos.x / defaultSize.x;
					}
					if ( this.CardEffectZeroPos.y != 0 && defaultSize.y > 0 ) 
					{
						textureOffset.y = -this.CardEffectZeroPos.y / defaultSize.y;
					}
					CardAnimationControl.EffectShowObject.renderer.material.SetTextureOffset ( "_MainTex", textureOffset ) ;
				}
			}
			if ( CardAnimationControl.FrontShowObject ) 
			{
				if ( this.CardFrontTexture == null ) 
				{
					CardAnimationControl.FrontShowObject.SetActive ( false ) ;
				}
				else
				{
					CardAnimationControl.FrontShowObject.SetActive ( true ) ;
					CardAnimationControl.FrontShowObject.renderer.material.mainTexture = this.CardFrontTexture;
					this.CardFrontTexture = null;
					defaultSize = this.CardFrontDefaultSize;
					textureScale = new  UnityEngine.Vector2(1,1);
					if ( ( this.CardFrontSize.x > 0 && defaultSize.x > 0 ) ) 
					{
						textureScale.x = defaultSize.x / this.CardFrontSize.x;
					}
					if ( ( this.CardFrontSize.y > 0 && defaultSize.y > 0 ) ) 
					{
						textureScale.y = defaultSize.y / this.CardFrontSize.y;
					}
					CardAnimationControl.FrontShowObject.renderer.material.SetTextureScale ( "_MainTex", textureScale ) ;
					if ( this.CardFrontZeroPos.x != 0 && defaultSize.x > 0 ) 
					{
						textureOffset.x = -this.CardFrontZeroPos.x / defaultSize.x;
					}
					if ( this.CardFrontZeroPos.y != 0 && defaultSize.y > 0 ) 
					{
						textureOffset.y = -this.CardFrontZeroPos.y / defaultSize.y;
					}
					CardAnimationControl.FrontShowObject.renderer.material.SetTextureOffset ( "_MainTex", textureOffset ) ;
				}
			}
			// No hide branch here, since PrepareData always gives the full layer a texture.
			if ( CardAnimationControl.FullShowObject ) 
			{
				CardAnimationControl.FullShowObject.renderer.material.mainTexture = this.CardFullTexture;
				this.CardFullTexture = null;
				defaultSize = this.CardFullDefaultSize;
				textureScale = new  UnityEngine.Vector2(1,1);
				if ( ( this.CardFullSize.x > 0 && defaultSize.x > 0 ) ) 
				{
					textureScale.x = defaultSize.x / this.CardFullSize.x;
				}
				if ( ( this.CardFullSize.y > 0 && defaultSize.y > 0 ) ) 
				{
					textureScale.y = defaultSize.y / this.CardFullSize.y;
				}
				CardAnimationControl.FullShowObject.renderer.material.SetTextureScale ( "_MainTex", textureScale ) ;
				if ( this.CardFullZeroPos.x != 0 && defaultSize.x > 0 ) 
				{
					textureOffset.x = -this.CardFullZeroPos.x / defaultSize.x;
				}
				if ( this.CardFullZeroPos.y != 0 && defaultSize.y > 0 ) 
				{
					textureOffset.y = -this.CardFullZeroPos.y / defaultSize.y;
				}
				CardAnimationControl.FullShowObject.renderer.material.SetTextureOffset ( "_MainTex", textureOffset ) ;
			}
			if ( CardAnimationControl.FullEffectShowObject ) 
			{
				if ( this.CardFullEffectTexture == null ) 
				{
					CardAnimationControl.FullEffectShowObject.SetActive ( false ) ;
				}
				else
				{
					CardAnimationControl.FullEffectShowObject.SetActive ( true ) ;
					CardAnimationControl.FullEffectShowObject.renderer.material.mainTexture = this.CardFullEffectTexture;
					this.CardFullEffectTexture = null;
					defaultSize = this.CardFullEffectDefaultSize;
					textureScale = new  UnityEngine.Vector2(1,1);
					if ( ( this.CardFullEffectSize.x > 0 && defaultSize.x > 0 ) ) 
					{
						textureScale.x = defaultSize.x / this.CardFullEffectSize.x;
					}
					if ( ( this.CardFullEffectSize.y > 0 && defaultSize.y > 0 ) ) 
					{
						textureScale.y = defaultSize.y / this.CardFullEffectSize.y;
					}
					CardAnimationControl.FullEffectShowObject.renderer.material.SetTextureScale ( "_MainTex", textureScale ) ;
					if ( this.CardFullEffectZeroPos.x != 0 && defaultSize.x > 0 ) 
					{
						textureOffset.x = -this.CardFullEffectZeroPos.x / defaultSize.x;
					}
					if ( this.CardFullEffectZeroPos.y != 0 && defaultSize.y > 0 ) 
					{
						textureOffset.y = -this.CardFullEffectZeroPos.y / defaultSize.y;
					}
					CardAnimationControl.FullEffectShowObject.renderer.material.SetTextureOffset ( "_MainTex", textureOffset ) ;
				}
			}
			if ( CardAnimationControl.FullFrontShowObject ) 
			{
				if ( this.CardFullFrontTexture == null ) 
				{
					CardAnimationControl.FullFrontShowObject.SetActive ( false ) ;
				}
				else
				{
					CardAnimationControl.FullFrontShowObject.SetActive ( true ) ;
					CardAnimationControl.FullFrontShowObject.renderer.material.mainTexture = this.CardFullFrontTexture;
					this.CardFullFrontTexture = null;
					defaultSize = this.CardFullFrontDefaultSize;
					textureScale = new  UnityEngine.Vector2(1,1);
					if ( ( this.CardFullFrontSize.x > 0 && defaultSize.x > 0 ) ) 
					{
						textureScale.x = defaultSize.x / this.CardFullFrontSize.x;
					}
					if ( ( this.CardFullFrontSize.y > 0 && defaultSize.y > 0 ) ) 
					{
						textureScale.y = defaultSize.y / this.CardFullFrontSize.y;
					}
					CardAnimationControl.FullFrontShowObject.renderer.material.SetTextureScale ( "_MainTex", textureScale ) ;
					if ( this.CardFullFrontZeroPos.x != 0 && defaultSize.x > 0 ) 
					{
						textureOffset.x = -this.CardFullFrontZeroPos.x / defaultSize.x;
					}
					if ( this.CardFullFrontZeroPos.y != 0 && defaultSize.y > 0 ) 
					{
						textureOffset.y = -this.CardFullFrontZeroPos.y / defaultSize.y;
					}
					CardAnimationControl.FullFrontShowObject.renderer.material.SetTextureOffset ( "_MainTex", textureOffset ) ;
				}
			}
			// Back, class and frame are assigned even when null, which leaves those materials
			// without a texture.
			if ( CardAnimationControl.BackObject ) 
			{
				CardAnimationControl.BackObject.renderer.material.mainTexture = this.CardBackTexture;
				this.CardBackTexture = null;
			}
			if ( CardAnimationControl.ClassObject ) 
			{
				CardAnimationControl.ClassObject.renderer.material.mainTexture = this.CardClassTexture;
				this.CardClassTexture = null;
			}
			if ( CardAnimationControl.FrameObject ) 
			{
				CardAnimationControl.FrameObject.renderer.material.mainTexture = this.CardFrameTexture;
				this.CardFrameTexture = null;
			}
			int arrangeLen = 0;
			if ( CardArrange != null ) 
			{
				arrangeLen = CardArrange.length;
			}
			int i = 0;
			// ActData gets one entry per action slot, each -1 until filled from CardArrange.
			int n = CardAnimationControl.ActObject.Length;
			CardAnimationControl.ActData = new int[n];
			for (i = 0; i < n; i++)
			{
				CardAnimationControl.ActData[ i ] = -1;
			}
			int firstAct = -1;
			for (i = 0; i < n; i++)
			{
				if ( CardAnimationControl.ActObject[ i ] == null ) 
				{
					continue;
				}
				// Slots inside the arrangement are shown and hold its action number; later slots
				// are hidden. With CardArrange [-1,2,0] and four slots ActData is [-1,2,0,-1],
				// slot 3 is hidden and the first action is 2.
				if ( i < arrangeLen ) 
				{
					CardAnimationControl.ActObject[ i ].SetActive ( true ) ;
					int act = ( (System.Int32)Boo.Lang.Runtime.RuntimeServices.Coerce( CardArrange[ i ], typeof(System.Int32)) ) ;
					if ( firstAct < 0 && act >= 0 ) 
					{
						firstAct = act;
					}
					CardAnimationControl.ActData[ i ] = act;
					// Negative or out-of-range action numbers leave the slot's current texture
					// unchanged.
					if ( act >= 0 && CardAnimationControl.ShowActTex.Length > act ) 
					{
						CardAnimationControl.ActObject[ i ].renderer.material.mainTexture = CardAnimationControl.ShowActTex[ act ];
					}
				}
				else
				{
					CardAnimationControl.ActObject[ i ].SetActive ( false ) ;
				}
			}
			// The next-action marker shows the first non-negative action's number texture, or is
			// hidden when there is none or it is out of range.
			if ( ( firstAct >= 0 && firstAct < CardAnimationControl.ShowActNumberTex.Length ) && CardAnimationControl.ActionNextObject != null ) 
			{
				CardAnimationControl.ActionNextObject.SetActive ( true ) ;
				CardAnimationControl.ActionNextObject.renderer.material.mainTexture = CardAnimationControl.ShowActNumberTex[ firstAct ];
			}
			else if ( CardAnimationControl.ActionNextObject != null ) 
			{
				CardAnimationControl.ActionNextObject.SetActive ( false ) ;
			}
			base.StartCoroutine_Auto( CardAnimationControl.InitControl (  ) ) ;
			this.HpControl.InitData ( MaxHP ) ;
			this.SpControl.InitData ( MaxSP ) ;
			// SP starts empty on a bar whose maximum is MaxSP.
			this.SpControl.SetHP ( 0 ) ;
		}
	}

	/// <summary>
	/// Unity calls Start once before the first frame; it does nothing here, so all setup goes
	/// through PrepareData and InitCard.
	/// </summary>
	public virtual   void  Start (  ) 
	{
	}

	public virtual   void  Main (  ) 
	{
	}
}
