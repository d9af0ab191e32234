/*
 * Wraps an NGUI button and a row of star objects for a 2D UI. NL2DButtonUI binds to a UIButton,
 * found through a manager or by child name. InitButton then caches the button's named child parts,
 * sets its click handler and saves its position and depth for ResetPos. It also records a bounded
 * history of UI, callback and visibility levels, which ReturnLastCallStat pops to restore earlier
 * handlers. NL2DStarUI collects children named "Star 0N" under a root and shows the first N of
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Most members return early or return null when Button is missing, so an unbound instance is inert
/// rather than throwing.
/// </summary>
[Serializable]
public class NL2DButtonUI
{
    public UIButton Button;
    public UILabel Label;
    /// <summary>
    /// Part references are filled lazily by InitButton from children named Normal, Click, New, Head
    /// and Back, and are not serialized.
    /// </summary>
    [NonSerialized]
    public GameObject NormalObject;
    [NonSerialized]
    public UITexture NormalTex;
    [NonSerialized]
    public GameObject ClickObject;
    [NonSerialized]
    public UITexture ClickTex;
    [NonSerialized]
    public GameObject NewObject;
    [NonSerialized]
    public UITexture NewTex;
    [NonSerialized]
    public GameObject HeadObject;
    [NonSerialized]
    public UITexture HeadTex;
    [NonSerialized]
    public GameObject BackObject;
    [NonSerialized]
    public UITexture BackTex;
    [NonSerialized]
    public UIToggle Toggle;

    /// <summary>
    /// Parallel history stacks: entry i of each list belongs to the same level, so they must always
    /// be pushed and popped together.
    /// </summary>
    private List<NL2DBaseUI> StackUI = new List<NL2DBaseUI>();
    private List<UIEventListener.VoidDelegate> StackCallFunc = new List<UIEventListener.VoidDelegate>();
    private List<bool> StackShow = new List<bool>();
    /// <summary>
    /// The Last/Now pairs hold the previous and current level outside the stacks; the stacks hold
    /// only levels older than Last.
    /// </summary>
    private NL2DBaseUI LastUI;
    private NL2DBaseUI NowUI;
    private UIEventListener.VoidDelegate LastFunc;
    private UIEventListener.VoidDelegate NowFunc;
    private bool LastShow = true;
    private bool NowShow = true;
    /// <summary>
    /// Capacity of each history stack; PushLimited discards the oldest entry beyond this.
    /// </summary>
    private int MaxStackNum = 10;
    /// <summary>
    /// Captured on every InitButton call and restored by ResetPos; before any InitButton they keep
    /// the defaults, a zero vector and depth 0.
    /// </summary>
    private Vector3 OPos;
    private int ODepth;

    public NL2DButtonUI()
    {
    }

    /// <summary>
    /// The manager lookup takes priority. Without it, an empty btnName binds the root's own
    /// UIButton, while a non-empty name must resolve to an existing child under rootObject. With
    /// neither mgr nor rootObject, Button stays null.
    /// </summary>
    public NL2DButtonUI(NL2DBaseUIManager mgr, GameObject rootObject, String btnName)
    {
        if (mgr)
        {
            Button = (UIButton)mgr.FindUIComponent(rootObject, btnName, "UIButton");
        }
        else if (rootObject)
        {
            if (btnName != string.Empty)
            {
                Transform child = rootObject.transform.Find(btnName);
                Button = child.gameObject.GetComponent<UIButton>();
            }
            else
            {
                Button = rootObject.GetComponent<UIButton>();
            }
        }
    }

    public virtual NL2DBaseUI GetNowUI()
    {
        return NowUI;
    }

    public virtual UIEventListener.VoidDelegate GetNowFunc()
    {
        return NowFunc;
    }

    /// <summary>
    /// Restores the position and Normal depth saved by the most recent InitButton.
    /// </summary>
    public virtual void ResetPos()
    {
        if (Button)
        {
            Button.gameObject.transform.localPosition = OPos;
            if (NormalTex)
                NormalTex.depth = ODepth;
        }
    }

    public virtual void FreshLastCallStat()
    {
    }

    /// <summary>
    /// Undoes one level of InitButton history, with the visibility SetShow gave that level. The
    /// "Last" values become current, then the next "Last" is popped from the stacks, so repeated
    /// calls walk back up to MaxStackNum levels.
    /// </summary>
    public virtual void ReturnLastCallStat()
    {
        if (!Button)
            return;

        UIEventListener.Get(Button.gameObject).onClick = LastFunc;
        Button.gameObject.SetActive(LastShow);

        NowFunc = LastFunc;
        LastFunc = null;
        NowShow = LastShow;
        LastShow = true;
        NowUI = LastUI;
        LastUI = null;

        // skipSame is set when the popped UI equals the one just restored, so Last never repeats
        // Now. The same extra pop is then applied to the callback and show stacks to keep all
        // three aligned. Example: after InitButton(A, fa) and InitButton(B, fb), one call sets
        // onClick to fa and NowUI to A, then pops the null entries pushed by the first InitButton.
        // When history runs out, Last falls back to null and true, so a further call clears
        // onClick and shows the button.
        bool skipSame = false;
        if (StackUI.Count > 0)
        {
            // UI, callback and show entries are pushed together by InitButton, so the three stacks
            // stay aligned.
            LastUI = PopLast(StackUI);
            if (LastUI == NowUI && LastUI != null)
            {
                skipSame = true;
                if (StackUI.Count > 0)
                    LastUI = PopLast(StackUI);
                else
                    LastUI = null;
            }
        }

        if (StackCallFunc.Count > 0)
        {
            LastFunc = PopLast(StackCallFunc);
            if (skipSame)
            {
                if (StackCallFunc.Count > 0)
                    LastFunc = PopLast(StackCallFunc);
                else
                    LastFunc = null;
            }
        }

        if (StackShow.Count > 0)
        {
            LastShow = PopLast(StackShow);
            if (skipSame)
            {
                if (StackShow.Count > 0)
                    LastShow = PopLast(StackShow);
                else
                    LastShow = true;
            }
        }
    }

    /// <summary>
    /// Callers must check Count first; an empty list would index -1 and throw.
    /// </summary>
    private static T PopLast<T>(List<T> stack)
    {
        int last = stack.Count - 1;
        T item = stack[last];
        stack.RemoveAt(last);
        return item;
    }

    /// <summary>
    /// Keeps at most max entries by dropping index 0, the oldest. With max 10, after 11 pushes the
    /// first push is gone and its level can no longer be restored.
    /// </summary>
    private static void PushLimited<T>(List<T> stack, T item, int max)
    {
        if (stack.Count >= max)
            stack.RemoveAt(0);
        stack.Add(item);
    }

    /// <summary>
    /// Passes a null ui. On a fresh instance NowUI is also null, so the call only sets the handler,
    /// pushes no history and returns false.
    /// </summary>
    public virtual bool InitButton(UIEventListener.VoidDelegate onClickFunc)
    {
        return InitButton(null, onClickFunc);
    }

    public virtual bool InitButton(NL2DBaseUI ui, UIEventListener.VoidDelegate onClickFunc)
    {
        if (!Button)
            return false;

        Transform buttonTransform = Button.gameObject.transform;

        // Each part is searched for only while its cached reference is empty, so repeated
        // InitButton calls reuse earlier lookups.
        if (!NormalObject)
        {
            Transform normal = buttonTransform.FindChild("Normal");
            if (normal)
            {
                NormalObject = normal.gameObject;
                NormalTex = normal.GetComponent<UITexture>();
            }
        }

        if (!ClickObject)
        {
            Transform click = buttonTransform.FindChild("Click");
            if (click)
            {
                ClickObject = click.gameObject;
                ClickTex = click.GetComponent<UITexture>();
            }
        }

        if (!NewObject)
        {
            Transform newMark = buttonTransform.FindChild("New");
            if (newMark)
            {
                NewObject = newMark.gameObject;
                // The New marker is hidden only when it is first found; later calls leave its
                // state to SetShowNew.
                NewObject.SetActive(false);
                NewTex = newMark.GetComponent<UITexture>();
            }
        }

        if (!HeadObject)
        {
            Transform head = buttonTransform.FindChild("Head");
            if (head)
            {
                HeadObject = head.gameObject;
                HeadTex = head.GetComponent<UITexture>();
            }
        }

        if (!BackObject)
        {
            Transform back = buttonTransform.FindChild("Back");
            if (back)
            {
                BackObject = back.gameObject;
                BackTex = back.GetComponent<UITexture>();
            }
        }

        // A null callback keeps whatever handler is already attached.
        if (onClickFunc != null)
            UIEventListener.Get(Button.gameObject).onClick = onClickFunc;

        if (!Label)
        {
            Transform label = buttonTransform.FindChild("Label");
            if (label)
                Label = label.GetComponent<UILabel>();
        }

        // Position and depth are recaptured on every call, so ResetPos returns to the state at the
        // latest InitButton, not the first.
        if (Button != null)
        {
            OPos = Button.gameObject.transform.localPosition;
            if (NormalTex)
                ODepth = NormalTex.depth;
        }

        if (!Toggle)
            Toggle = Button.gameObject.GetComponent<UIToggle>();
        // Toggle settings are applied on each call when a UIToggle sits on the button itself.
        if (Toggle)
            Toggle.instantTween = true;

        // Pushing happens only on a UI change, and records the callback and visibility of the level
        // left. Re-initialising with the same ui updates the click handler and the current callback
        // but pushes nothing, so ReturnLastCallStat will not undo it.
        if (ui != NowUI)
        {
            PushLimited(StackShow, LastShow, MaxStackNum);
            LastShow = NowShow;
            PushLimited(StackCallFunc, LastFunc, MaxStackNum);
            LastFunc = NowFunc;
            NowFunc = onClickFunc;

            PushLimited(StackUI, LastUI, MaxStackNum);
            LastUI = NowUI;
            NowUI = ui;
            return true;
        }
        // Returns true only when a new level was pushed.
        if (onClickFunc != null)
            NowFunc = onClickFunc;
        return false;
    }

    /// <summary>
    /// Returns 1 or 0 for the toggle state, and -1 when there is no button, the button is disabled
    /// or it has no UIToggle.
    /// </summary>
    public virtual int CheckSelected()
    {
        if (Button && Button.isEnabled)
        {
            UIToggle toggle = Toggle;
            if (toggle == null)
                return -1;
            return toggle.value ? 1 : 0;
        }
        return -1;
    }

    public virtual void SetSelected(System.Object selected)
    {
        if (Button && Button.isEnabled)
        {
            UIToggle toggle = Toggle;
            if (toggle == null)
                return;
            // Convert.ToBoolean treats non-zero numbers as true, parses "True"/"False" strings
            // case-insensitively, and throws on other strings or types it cannot convert.
            bool isSelected = Convert.ToBoolean(selected);
            // optionCanBeNone lets a grouped toggle be switched off; once set here it stays set
            // for later calls.
            if (!isSelected)
                toggle.optionCanBeNone = true;
            toggle.value = isSelected;
        }
    }

    /// <summary>
    /// Switches the button's layer by name, and only while it is enabled; a disabled button keeps
    /// its current layer.
    /// </summary>
    public virtual void SetButtonCanPress(bool use)
    {
        if (Button && Button.isEnabled)
        {
            if (use)
                Button.gameObject.layer = LayerMask.NameToLayer("NGUI");
            else
                Button.gameObject.layer = LayerMask.NameToLayer("Fade");
        }
    }

    public virtual void SetLabel(String content)
    {
        // Looks up Label the same way InitButton does, so SetLabel works before InitButton has
        // run.
        if (!Label && Button)
        {
            Transform label = Button.gameObject.transform.FindChild("Label");
            if (label)
                Label = label.GetComponent<UILabel>();
        }
        if (Label)
            Label.text = content;
    }

    /// <summary>
    /// Changes only isEnabled, not visibility. Because several methods require isEnabled, a
    /// disabled button also ignores CheckSelected, SetSelected and SetButtonCanPress.
    /// </summary>
    public virtual void SetActive(bool active)
    {
        if (Button)
            Button.isEnabled = active;
    }

    public virtual bool CheckShow()
    {
        // Reports the tracked NowShow, which SetShow and ReturnLastCallStat update, rather than
        // the GameObject's own active flag.
        return Button ? NowShow : false;
    }

    public virtual void SetShow(bool show)
    {
        if (!Button)
            return;
        // NowShow is what InitButton later saves as LastShow, so visibility set here is restored
        // by ReturnLastCallStat.
        Button.gameObject.SetActive(show);
        NowShow = show;
    }

    public virtual void SetStatClick(bool clicked)
    {
        if (!Button)
            return;
        if (ClickObject)
            ClickObject.SetActive(clicked);
    }

    public virtual void SetStatNormal(bool show)
    {
        if (!Button)
            return;
        if (NormalObject)
            NormalObject.SetActive(show);
    }

    public virtual void SetShowNew(bool show)
    {
        if (!Button)
            return;
        if (NewObject)
            NewObject.SetActive(show);
    }

    public virtual void SetShowBack(bool show)
    {
        if (!Button)
            return;
        if (BackObject)
            BackObject.SetActive(show);
    }

    /// <summary>
    /// A null texture also disables the UITexture, so it draws nothing instead of showing an empty
    /// quad; the Head, Normal and Click setters follow the same rule.
    /// </summary>
    public virtual void SetButtonBack(Texture2D picTex)
    {
        if (!Button)
            return;
        if (BackTex)
        {
            BackTex.mainTexture = picTex;
            BackTex.enabled = picTex != null;
        }
    }

    public virtual UITexture GetButtonBackTex()
    {
        return Button ? BackTex : null;
    }

    public virtual void SetButtonHead(Texture2D picTex)
    {
        if (!Button)
            return;
        if (HeadTex)
        {
            HeadTex.mainTexture = picTex;
            HeadTex.enabled = picTex != null;
        }
    }

    public virtual UITexture GetButtonHeadTex()
    {
        return Button ? HeadTex : null;
    }

    public virtual void SetButtonNormal(Texture2D picTex)
    {
        if (!Button)
            return;
        if (NormalTex)
        {
            NormalTex.mainTexture = picTex;
            NormalTex.enabled = picTex != null;
        }
    }

    public virtual void SetButtonClick(Texture2D picTex)
    {
        if (!Button)
            return;
        if (ClickTex)
        {
            ClickTex.mainTexture = picTex;
            ClickTex.enabled = picTex != null;
        }
    }

    public virtual UITexture GetButtonNormal()
    {
        return Button ? NormalTex : null;
    }

    public virtual UITexture GetButtonClick()
    {
        return Button ? ClickTex : null;
    }
}

[Serializable]
public class NL2DStarUI
{
    /// <summary>
    /// mgr is dereferenced without a check, so it must be non-null. Field initializers run before
    /// this body, so the array length uses AllStarNum as 6.
    /// </summary>
    public NL2DStarUI(NL2DBaseUIManager mgr, GameObject rootObject, String rootname)
    {
        StarObject = new GameObject[AllStarNum];
        StarRootObject = mgr.FindUIObject(rootObject, rootname);
        Console.WriteLine("Star : " + rootname);
        SetObject();
    }

    /// <summary>
    /// Allocates the array only when none was assigned, so an existing array is kept.
    /// </summary>
    public NL2DStarUI()
    {
        if (StarObject == null || StarObject.Length < 1)
            StarObject = new GameObject[AllStarNum];
    }

    public virtual void SetObject()
    {
        if (!StarRootObject)
            return;
        // Child names are "Star 0" plus a 1-based index, giving "Star 01" through "Star 06" by
        // default. A missing child leaves its slot null.
        for (int i = 1; i <= AllStarNum; i++)
        {
            Transform star = StarRootObject.transform.FindChild("Star 0" + i);
            if (star)
                StarObject[i - 1] = star.gameObject;
        }
    }

    /// <summary>
    /// Shows stars with index below starNum and hides the rest. With starNum 3, stars 0 to 2 are
    /// shown and 3 to 5 hidden; zero or a negative value hides all, and a value of AllStarNum or
    /// more shows all. StarObject must hold at least AllStarNum entries.
    /// </summary>
    public virtual void SetStarNum(int starNum)
    {
        if (!StarRootObject)
            return;
        for (int i = 0; i < AllStarNum; i++)
        {
            GameObject star = StarObject[i];
            if (star)
                star.SetActive(i < starNum);
        }
    }

    public GameObject StarRootObject;
    public GameObject[] StarObject;
    /// <summary>
    /// Used as the array length when the array is allocated and as the loop bound in SetObject and
    /// SetStarNum.
    /// </summary>
    public int AllStarNum = 6;
}
