/*
 * Runs a cutscene dialogue panel. Start calls SetObject once to bind the buttons and content
 * widgets. ShowFilm picks a FilmContent, either given directly or looked up by map and node, and
 * stores a completion callback. SetData resets the cursor, and NextData then steps through
 * TalkDataArr one entry at a time, with SetFilmData drawing each entry. When the film runs out or
 * Skip is pressed, OnSkip hides the panel, clears NowFilmData, OnShowID and OnShowNext, and runs
 * the stored callback.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NL2DFilmUI : NL2DBaseUI
{
	public string UIObjectName = "Film UI";
	[System.NonSerialized]
	public GameObject ContentObject;
	[System.NonSerialized]
	public NL2DButtonUI SkipButton;
	[System.NonSerialized]
	public NL2DButtonUI NextButton;
	[System.NonSerialized]
	public NL2DButtonUI SoundButton;
    [System.NonSerialized]
    public UITexture HeadLeftTex;
	[System.NonSerialized]
	public UITexture HeadRightTex;
	[System.NonSerialized]
	public UITexture HeadBackTex;
	[System.NonSerialized]
	public UITexture BackTex;
    [System.NonSerialized]
    public GameObject InfoObject;
    [System.NonSerialized]
    public UILabel InfoLabel;
	[System.NonSerialized]
	public UILabel HeadLabel;
	// Procfunc
	System.Action ProcFunc;


	// Animation
	public float FadeTime = 1.2f;

	// Show Film
	public int OnShowMap = -1;
	public int OnShowNode = -1;
    public int OnShowID = -1;
    public bool OnShowNext = false;
	public float MinShowTime = 0.2f;
	public FilmContent NowFilmData = null;

    ///////////////////////////////////////////////////////////////////////
	// Set Object
	void SetObject()
	{
		// Each lookup below only fills a field that is still null, so a repeated SetObject keeps
		// the existing references.
		if (UIManager == null)
			UIManager = GameObject.Find("Data Logic Root").GetComponent<NL2DBaseUIManager>();
		if (UIObject == null)
            UIObject = UIManager.FindUIObject(UIObject, UIObjectName);

		// Show UI
		ShowUI(true);

		// UIStage
		string uiname = "Film Panel/";
		PanelName = uiname;

		if (PanelObject == null)            PanelObject = UIManager.FindUIObject(UIObject, uiname);
		if (SkipButton == null)             SkipButton = new NL2DButtonUI(UIManager, UIObject, uiname + "Skip Btn");
		if (NextButton == null)             NextButton = new NL2DButtonUI(UIManager, UIObject, uiname + "Next Btn");
		if (SoundButton == null)            SoundButton = new NL2DButtonUI(UIManager, UIObject, uiname + "Sound Btn");

		// These calls run on every SetObject, wiring Skip, Next and Sound to OnSkip, OnNext and
		// OnSound.
		SkipButton.InitButton(OnSkip);
		NextButton.InitButton(OnNext);
		SoundButton.InitButton(OnSound);

		// Content
		string contentname = uiname + "Content/";
		if (ContentObject == null)          ContentObject = UIManager.FindUIObject(UIObject, contentname);
		if (HeadLeftTex == null)            HeadLeftTex = (UITexture)UIManager.FindUIComponent(UIObject, contentname + "Head Tex Left", "UITexture");
		if (HeadRightTex == null)           HeadRightTex = (UITexture)UIManager.FindUIComponent(UIObject, contentname + "Head Tex Right", "UITexture");
		if (HeadBackTex == null)            HeadBackTex = (UITexture)UIManager.FindUIComponent(UIObject, contentname + "Head Tex Back", "UITexture");
		if (BackTex == null)                BackTex = (UITexture)UIManager.FindUIComponent(UIObject, contentname + "Back Tex", "UITexture");
		if (InfoObject == null)             InfoObject = UIManager.FindUIObject(UIObject, contentname + "Info Tex");
		if (InfoLabel == null)              InfoLabel = (UILabel)UIManager.FindUIComponent(UIObject, contentname + "Info Tex/Info Label", "UILabel");
		if (HeadLabel == null)              HeadLabel = (UILabel)UIManager.FindUIComponent(UIObject, contentname + "Info Tex/Head Label", "UILabel");


		// Show UI
		ShowUI(false);
	}


	///////////////////////////////////////////////////////////////////////
	// Get Value
	public virtual void SetFilmData(FilmTalkContent film)
	{
		// Show Back
		if (BackTex)
		{
			// A null entry or a negative ID hides the widget. The same rule applies to each
			// portrait below.
			if (film == null || film.BackID < 0)
			{
				BackTex.gameObject.SetActive(false);
			}
			else
			{
				BackTex.gameObject.SetActive(true);

				// The background picture is taken from the map info manager's area picture for
				// BackID.
				UIManager.SetCompValue(null, UIManager.PlayerPackData.MapInfoManager.GetAreaPic(film.BackID), "Texture2D", BackTex, "UITexture", true, true);
			}
		}
		// Show Card
		if (HeadLeftTex)
		{
			if (film == null || film.ShowLeftID < 0)
			{
				HeadLeftTex.gameObject.SetActive(false);
			}
			else
			{
				HeadLeftTex.gameObject.SetActive(true);
				UIManager.SetUICardShowTex(HeadLeftTex, null, null, film.ShowLeftID, 0);
			}
		}
		if (HeadRightTex)
		{
			if (film == null || film.ShowRightID < 0)
			{
				HeadRightTex.gameObject.SetActive(false);
			}
			else
			{
				HeadRightTex.gameObject.SetActive(true);
				UIManager.SetUICardShowTex(HeadRightTex, null, null, film.ShowRightID, 0);
			}
		}
		if (HeadBackTex)
		{
			if (film == null || film.ShowBackID < 0)
			{
				HeadBackTex.gameObject.SetActive(false);
			}
			else
			{
				HeadBackTex.gameObject.SetActive(true);
				UIManager.SetUICardShowTex(HeadBackTex, null, null, film.ShowBackID, 0);
			}
		}
		// Set Name and Content
		if(InfoLabel)
		{
			// A null entry clears the label to an empty string instead of leaving the previous
			// entry's text.
			if(film == null)
				UIManager.SetCompValue("", "", true, InfoLabel, "UILabel", true);
			else
				UIManager.SetCompValue("", film.Content, true, InfoLabel, "UILabel", true);
		}
		if (HeadLabel)
		{
			if (film == null)
				UIManager.SetCompValue("", "", true, HeadLabel, "UILabel", true);
			else
				UIManager.SetCompValue("", film.HeadName, true, HeadLabel, "UILabel", true);
		}
		// Play Voice
		if (film != null && film.VoiceID >= 0)
			UIManager.Sound.CastTypeVoice(film.VoiceID);
	}
	
	
	
	///////////////////////////////////////////////////////////////////////
	// Func
	public virtual IEnumerator NextData()
	{
		// While a step's MinShowTime wait is running, OnShowNext is true, so extra Next presses
		// return here and cannot skip entries.
		if (OnShowNext) yield break;
		// The length test runs before the index, so OnShowID+1 never passes the array end. With 3
		// entries and OnShowID 2, 2 >= 2 ends the film. With an empty array, -1 >= -1 ends it at
		// once. A null next entry also ends it.
		if (NowFilmData == null || OnShowID >= NowFilmData.TalkDataArr.Length - 1 || NowFilmData.TalkDataArr[OnShowID+1] == null)
		{
			OnSkip(null);
			yield break;
		}

		OnShowNext = true;
		OnShowID++;
		SetFilmData(NowFilmData.TalkDataArr[OnShowID]);

		// With the default MinShowTime of 0.2, Next is locked for 0.2 seconds after each entry is
		// shown.
		yield return new WaitForSeconds(MinShowTime);
		OnShowNext = false;
	}
	

	///////////////////////////////////////////////////////////////////////
	public virtual void OnNext(GameObject button)
	{
        // Each press starts its own coroutine. Overlapping ones stop at the OnShowNext guard.
        StartCoroutine(NextData());
	}

	public virtual void OnSkip(GameObject button)
	{
		UIManager.Sound.CastTypeVoice(-1);
		ShowUI(false);
		// The state is cleared before ProcFunc runs, so a callback that starts another cutscene
		// keeps it, and a later skip or end cannot fire the same callback twice.
		System.Action procFunc = ProcFunc;
        ProcFunc = null;
		NowFilmData = null;
		OnShowMap = -1;
		OnShowNode = -1;
		OnShowID = -1;
		OnShowNext = false;
		if (procFunc != null)
			procFunc();
    }

    public virtual void OnSound(GameObject button)
	{
        // Redraws the current entry, which replays its voice. This needs a film in progress with
        // OnShowID at least 0.
        SetFilmData(NowFilmData.TalkDataArr[OnShowID]);
	}


	///////////////////////////////////////////////////////////////////////
	// Set Value
	public virtual void SetData(FilmContent film)
	{
        // A null film leaves the current state untouched.
        if (film == null)
            return;

		NowFilmData = film;
		OnShowMap = film.MapID;
		OnShowNode = film.NodeID;
		// OnShowID starts at -1 so the first NextData shows index 0.
		OnShowID = -1;

		StartCoroutine(NextData());
	}
	
	public virtual void ShowFilm(FilmContent film, System.Action procfunc)
	{
		// Privious Default
		InitUI();
		// The callback is stored before the empty check, so an empty or null film still runs it
		// through OnSkip.
		ProcFunc = procfunc;

        if (film == null || film.CheckEmpty())
        {
            OnSkip(null);
            return;
        }

        SetData(film);
        ShowUI(true);
	}

	public virtual void ShowFilm(int mapid, int nodeid, bool hide, System.Action procfunc = null)
	{
		// Privious Default
		InitUI();

		FilmContent film = null;
		MapContent map;
		NodeContent node;

		// An out-of-range mapid, a missing map or node, or an out-of-range nodeid leaves film
		// null. ShowFilm then ends at once and still runs procfunc.
		if(mapid >= 0 && mapid < UIManager.PlayerPackData.MapInfoManager.MaxMapNum)
		{
			map = UIManager.PlayerPackData.MapInfoManager.GetMapContainData(mapid);
			if (map != null)
			{
				// Add Map Film Talk Data
				if (nodeid < 0)
				{
				    film = map.Film;
				}
				// Add Lower Node Film Talk Data
				else
				{
					if (nodeid < map.NodeContentArr.Length)
					{
						node = map.NodeContentArr[nodeid];
						if(node != null)
						{
							film = (hide) ?  node.FilmHide : node.Film;
						}
					}
				}
			}
		}

		ShowFilm(film, procfunc);
	}
	
	
	///////////////////////////////////////////////////////////////////////
	// Set UI
	public override void ShowUI(bool active)
	{
		InitUI();
		UIObject.SetActive(active);
	}
	
	///////////////////////////////////////////////////////////////////////
	// File Basic Loop
	public override void Start()
	{
		// Widgets are bound here, so ShowFilm calls that depend on them should come after Start.
		SetObject();
    }
}
