// The game's message and caption texts.
public class InfoText
{
	/// <summary>
	/// The one shared instance, made on the first GetInfo call.
	/// </summary>
	static InfoText Info;

	/// <summary>
	/// The texts are instance fields, so callers read them through this object; every later call
	/// returns the same instance.
	/// </summary>
	public static InfoText GetInfo()
	{
		if (Info == null)
			Info = new InfoText();
		return Info;
	}

	/// <summary>
	/// Fight error messages are whole sentences with no trailing space, unlike the name captions
	/// below.
	/// </summary>
	public string INFOTEXT_FIGHT_ERROR_MAP = "关卡不存在";
	public string INFOTEXT_FIGHT_ERROR_MODE = "当前关卡无法扫荡，需要三星通关";
	public string INFOTEXT_FIGHT_ERROR_ACTION = "行动力不足";
	public string INFOTEXT_FIGHT_ERROR_MONEY = "金钱不足";
	public string INFOTEXT_FIGHT_ERROR_GOLD = "金币不足";
	public string INFOTEXT_FIGHT_ERROR_HONER = "荣誉不足";
	public string INFOTEXT_FIGHT_ERROR_FRIENDSHIP = "友情点不足";
	public string INFOTEXT_FIGHT_ERROR_LV = "等级不足";
	public string INFOTEXT_FIGHT_ERROR_VIP = "VIP等级不足";
	public string INFOTEXT_FIGHT_ERROR_BATTLE = "出战队伍为空";
	public string INFOTEXT_FIGHT_ERROR_UNION = "需要加入公会";
	public string INFOTEXT_FIGHT_ERROR_FRIENDLV = "好友等级不足";
	public string INFOTEXT_FIGHT_ERROR_MAPAREA = "该区域尚未开放";
	public string INFOTEXT_DEFAULT_ERROR_FIGHTEMPTY = "请先在阵容中放置卡牌";
	public string INFOTEXT_DEFAULT_ERROR_LEADERSHIP = "统率力不足，请调整阵容";

	/// <summary>
	/// Map captions end with a space so an appended value follows it; for example,
	/// INFOTEXT_MAP_NAME_MAPLV + 30 gives the caption, a space, then 30. NODEBOSSADD instead starts
	/// with a space, so it can be appended after other text.
	/// </summary>
	public string INFOTEXT_MAP_NAME_BOSSLV = "等级 ";
	public string INFOTEXT_MAP_NAME_NOWNODE = "当前关卡 ";
	public string INFOTEXT_MAP_NAME_NODEINFOMONEY = "金钱 ";
	public string INFOTEXT_MAP_NAME_NODEINFOEXP = "经验 ";
	public string INFOTEXT_MAP_NAME_NODEINFOACTION = "行动力 ";
	public string INFOTEXT_MAP_NAME_MAPLV = "推荐等级 ";
	public string INFOTEXT_MAP_NAME_NODEBOSSADD = " (首领)";

	/// <summary>
	/// Most card captions end with a space before the value; LVLESS and FINALLV run straight into
	/// the number, as in Lv.25.
	/// </summary>
	public string INFOTEXT_CARDINFO_NAME_POWERFUL = "战力 ";
	public string INFOTEXT_CARDINFO_NAME_LVLESS = "Lv.";
	public string INFOTEXT_CARDINFO_NAME_FINALLV = "强化 +";
	public string INFOTEXT_CARDINFO_NAME_HP = "生命 ";
	public string INFOTEXT_CARDINFO_NAME_AT = "攻击 ";
	public string INFOTEXT_CARDINFO_NAME_DP = "防御 ";
	public string INFOTEXT_CARDINFO_NAME_MT = "魔攻 ";
	public string INFOTEXT_CARDINFO_NAME_DM = "魔防 ";
	public string INFOTEXT_CARDINFO_NAME_CRI = "暴击 ";
	public string INFOTEXT_CARDINFO_NAME_HIT = "命中 ";
	public string INFOTEXT_CARDINFO_NAME_DOG = "闪避 ";
	public string INFOTEXT_CARDINFO_NAME_HEAL = "治疗 ";
	public string INFOTEXT_CARDINFO_NAME_RES = "抗暴 ";
	public string INFOTEXT_CARDINFO_NAME_LEADERSHIP = "统率 ";
	public string INFOTEXT_CARDINFO_NAME_SKILLPOWER = "技能战力 ";
	public string INFOTEXT_CARDINFO_NAME_SKILLINFO_01 = "技能效果 ";
	public string INFOTEXT_CARDINFO_NAME_SKILLAT = "技能攻击 ";
	/// <summary>
	/// The skill type names and the default skill label have no trailing space and stand as whole
	/// captions.
	/// </summary>
	public string INFOTEXT_CARDINFO_NAME_SKILLTYPE_01 = "主动技能";
	public string INFOTEXT_CARDINFO_NAME_SKILLTYPE_02 = "被动技能";
	public string INFOTEXT_CARDINFO_NAME_SKILLHPLABELDEFAULT = "技能";
}
