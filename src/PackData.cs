using System;
using UnityEngine;
using UnityScript.Lang;

// The player's data as the screens ask for it: the tables (maps, rights, cards, skills, player) and the
// player's cards, skills and map records, read from PackNet's arrays (logon and story replies) each time.
[Serializable]
public class PackData : MonoBehaviour
{
	public StoryMapSet MapInfoManager;
	public RightDataInfo RightInfoManager;
	public CardDataInfo CardInfoManager;
	public SkillDataInfo SkillInfoManager = new SkillDataInfo();
	public PlayerDataInfo PlayerInfoManager = new PlayerDataInfo();

	// Per area, the ids of the maps the player has opened (FreshAreaMapArr).
	[NonSerialized]
	public UnityScript.Lang.Array AreaMapArr;

	private PackNet Net
	{
		get { return GetComponent<PackNet>(); }
	}

	public virtual MapContent GetMapInfo(int mapID)
	{
		return MapInfoManager.GetMapContainData(mapID);
	}

	// The record of a played map ([0] map id, [PACKRECORDINDEX_STAR] stars), null before it is played.
	public virtual UnityScript.Lang.Array GetRecordData(int mapID)
	{
		UnityScript.Lang.Array records = Net.RecordArr;
		for (int i = 0; records != null && i < records.length; i++)
		{
			UnityScript.Lang.Array rec = (UnityScript.Lang.Array)records[i];
			if ((int)rec[0] == mapID)
				return rec;
		}
		return null;
	}

	public virtual Texture2D GetMapPic(int mapID)
	{
		MapContent map = GetMapInfo(mapID);
		return map == null || map.PicID < 0 ? null : (Texture2D)Resources.Load("Map " + map.PicID, typeof(Texture2D));
	}

	// The boss picture of a node (a negative node: the map's show card or boss, else its last node):
	// the show card, else the boss card, else with useObjPic the node's object picture.
	public virtual Texture2D GetMapBossPicID(int mapID, int nodeID, int subType, bool useObjPic)
	{
		MapContent map = GetMapInfo(mapID);
		if (map == null)
			return null;
		Texture2D tex = null;
		if (nodeID < 0)
		{
			tex = CardInfoManager.GetCardPicFromShowID(map.ShowID, subType) ?? CardInfoManager.GetCardPic(map.BossID, subType);
			if (tex != null)
				return tex;
			nodeID = map.MaxID - 1;
		}
		if (nodeID < 0 || nodeID >= map.MaxID)
			return null;
		NodeContent node = map.NodeContentArr[nodeID];
		tex = CardInfoManager.GetCardPicFromShowID(node.ShowID, subType) ?? CardInfoManager.GetCardPic(node.BossID, subType);
		if (tex == null && useObjPic)
			tex = GetMapObjPicFromPicID(node.PicID);
		return tex;
	}

	public virtual Texture2D GetMapObjPicFromPicID(int picID)
	{
		if (picID < 0 || picID >= MapInfoManager.MapObjPicArr.Length)
			return null;
		return MapInfoManager.MapObjPicArr[picID];
	}

	public virtual Texture2D GetSkillIcon(int skillID)
	{
		return SkillInfoManager.GetSkill(skillID) == null ? null : (Texture2D)Resources.Load("Skill " + skillID, typeof(Texture2D));
	}

	// An area's maps in level order are open up to the first one without a star.
	public virtual void FreshAreaMapArr()
	{
		AreaMapArr = new UnityScript.Lang.Array();
		for (int a = 0; a < MapInfoManager.MaxAreaNum; a++)
		{
			UnityScript.Lang.Array ids = (UnityScript.Lang.Array)MapInfoManager.AreaMapNumArr[a];
			UnityScript.Lang.Array open = new UnityScript.Lang.Array();
			for (int i = 0; i < ids.length; i++)
			{
				open.push(ids[i]);
				UnityScript.Lang.Array rec = GetRecordData((int)ids[i]);
				if (rec == null || (int)rec[(int)NL2DEnumInfo.PACKRECORDINDEX.PACKRECORDINDEX_STAR] <= 0)
					break;
			}
			AreaMapArr.push(open);
		}
	}

	// The formation's leadership (by each card's star) against the player's (PersonDataArr [9]).
	public virtual bool CheckLeadrship(bool showInfo)
	{
		int sum = 0;
		UnityScript.Lang.Array cards = Net.CardArr;
		for (int i = 0; i < cards.length; i++)
		{
			UnityScript.Lang.Array card = (UnityScript.Lang.Array)cards[i];
			CardInfoContent cont = CardInfoManager.GetCardTypeIDData((int)card[2]);
			if ((int)card[6] > 0 && cont != null)
				sum += PlayerInfoManager.CardStarLeadershipArr[cont.Star];
		}
		if (sum <= Convert.ToInt32(Net.PersonDataArr[9]))
			return true;
		if (showInfo)
			GameObject.Find("Data Logic Root").GetComponent<NL2DBaseUIManager>().InfoUI.ShowInfo(InfoText.GetInfo().INFOTEXT_DEFAULT_ERROR_LEADERSHIP);
		return false;
	}

	// True when no card is placed in the formation.
	public virtual bool CheckBattleEmpty()
	{
		UnityScript.Lang.Array cards = Net.CardArr;
		for (int i = 0; i < cards.length; i++)
			if ((int)((UnityScript.Lang.Array)cards[i])[6] > 0)
				return false;
		return true;
	}

	// subtype -1: the head picture.
	public virtual Texture2D GetCardTypeIcon(int typeID, int subtype)
	{
		return CardInfoManager.GetCardPic(typeID, subtype < 0 ? 2 : subtype);
	}

	public virtual Texture2D GetCardInfoIcon(int showID, int subtype)
	{
		return CardInfoManager.GetCardPicFromShowID(showID, subtype < 0 ? 2 : subtype);
	}

	public virtual string GetAreaName(int areaID)
	{
		if (areaID < 0 || areaID >= MapInfoManager.AreaContentArr.Length)
			return string.Empty;
		return MapInfoManager.AreaContentArr[areaID].Name;
	}

	// Card classes, and 10 / 11 for active / passive skills.
	public virtual Texture2D GetClassIcon(int classID)
	{
		if ((classID < 0 || classID >= CardDataInfo.MaxClassNum) && classID != 10 && classID != 11)
			return null;
		return (Texture2D)Resources.Load("Class Icon " + classID, typeof(Texture2D));
	}

	public virtual float GetCardEquip(UnityScript.Lang.Array cardState)
	{
		return Convert.ToSingle(((UnityScript.Lang.Array)cardState[9])[2]);
	}

	// How many of the player's cards of this card's type are in the formation.
	public virtual int GetCardP1Sum(UnityScript.Lang.Array cardState)
	{
		int sum = 0;
		UnityScript.Lang.Array cards = Net.CardArr;
		for (int i = 0; i < cards.length; i++)
		{
			UnityScript.Lang.Array card = (UnityScript.Lang.Array)cards[i];
			if ((int)card[2] == (int)cardState[2] && (int)card[6] > 0)
				sum++;
		}
		return sum;
	}

	// The player's cards as list entries [state, CardInfoContent, unique id] that pass the filters.
	public virtual UnityScript.Lang.Array GetTypeCardArr(bool skillCard, bool usefulUp, bool areaCheck, int areaID, bool typeCheck, int typeID,
		bool fullLVCheck, bool fullLV, bool showUsed, int onSelectedID, int onSelectedType, bool showReborn, int param1, int param2,
		UnityScript.Lang.Array addTypeArr, UnityScript.Lang.Array subIDArr, bool autoCombine)
	{
		UnityScript.Lang.Array back = new UnityScript.Lang.Array();
		UnityScript.Lang.Array cards = Net.CardArr;
		for (int i = 0; i < cards.length; i++)
		{
			UnityScript.Lang.Array card = (UnityScript.Lang.Array)cards[i];
			CardInfoContent cont = CardInfoManager.GetCardTypeIDData((int)card[2]);
			if (cont == null)
				continue;
			int uid = (int)card[0];
			bool full = (int)card[1] >= cont.MaxLevel;
			bool used = (int)card[6] > 0;
			bool isProtected = (int)((UnityScript.Lang.Array)card[9])[4] > 0;
			if ((skillCard && cont.SkillID < 0) || (areaCheck && cont.AreaID != areaID) || (typeCheck && cont.ClassID != typeID)
				|| (fullLVCheck && full != fullLV) || (!showUsed && used) || uid == onSelectedID
				|| (onSelectedType >= 0 && cont.CardID != onSelectedType && (addTypeArr == null || !addTypeArr.Contains(cont.CardID)))
				|| (showReborn && (!full || cont.Star >= CardDataInfo.MaxStarNum)) || (subIDArr != null && subIDArr.Contains(uid))
				|| (autoCombine && (used || isProtected)))
				continue;
			back.push(new UnityScript.Lang.Array(card, cont, uid));
		}
		return back;
	}

	// usefulUp: fighting cards first, stronger first; else the other way round (exp cards and weak ones first).
	public virtual UnityScript.Lang.Array SortCardArr(UnityScript.Lang.Array cardArr, bool usefulUp)
	{
		int dir = usefulUp ? 1 : -1;
		cardArr.sort(delegate(object lhs, object rhs) {
			UnityScript.Lang.Array l = (UnityScript.Lang.Array)lhs, r = (UnityScript.Lang.Array)rhs;
			int c = ((CardInfoContent)l[1]).UsefulID - ((CardInfoContent)r[1]).UsefulID;
			if (c == 0)
				c = CardInfoManager.CountPower((UnityScript.Lang.Array)r[0]) - CardInfoManager.CountPower((UnityScript.Lang.Array)l[0]);
			return c != 0 ? dir * c : (int)l[2] - (int)r[2];
		});
		return cardArr;
	}

	// The player's skills as list entries [state, SkillInfoContent, unique id] that pass the filters.
	public virtual UnityScript.Lang.Array GetTypeSkillArr(bool usefulUp, bool areaCheck, int areaID, bool activeCheck, bool activeType,
		bool fullLVCheck, bool fullLV, bool showUsed, int onSelectedID)
	{
		UnityScript.Lang.Array back = new UnityScript.Lang.Array();
		UnityScript.Lang.Array skills = Net.SkillArr;
		for (int i = 0; i < skills.length; i++)
		{
			UnityScript.Lang.Array skill = (UnityScript.Lang.Array)skills[i];
			UnityScript.Lang.Array confirm = (UnityScript.Lang.Array)skill[2];
			SkillInfoContent cont = SkillInfoManager.GetSkill((int)confirm[0]);
			if (cont == null)
				continue;
			// A level cap above 1 in confirm2 replaces MaxLevel, as the card info widget shows it.
			int cap = (int)((UnityScript.Lang.Array)skill[3])[0];
			bool full = (int)skill[1] >= (cap > 1 ? cap : cont.MaxLevel);
			if ((areaCheck && cont.AreaID != areaID) || (activeCheck && cont.ActiveType != activeType) || (fullLVCheck && full != fullLV)
				|| (!showUsed && (int)confirm[2] > 0) || (int)skill[0] == onSelectedID)
				continue;
			back.push(new UnityScript.Lang.Array(skill, cont, skill[0]));
		}
		return back;
	}

	// usefulUp: stronger first; else weaker first.
	public virtual UnityScript.Lang.Array SortSkillArr(UnityScript.Lang.Array skillArr, bool usefulUp)
	{
		int dir = usefulUp ? 1 : -1;
		skillArr.sort(delegate(object lhs, object rhs) {
			UnityScript.Lang.Array l = (UnityScript.Lang.Array)lhs, r = (UnityScript.Lang.Array)rhs;
			int c = SkillInfoManager.CountPower((UnityScript.Lang.Array)r[0]) - SkillInfoManager.CountPower((UnityScript.Lang.Array)l[0]);
			return c != 0 ? dir * c : (int)l[2] - (int)r[2];
		});
		return skillArr;
	}
}
