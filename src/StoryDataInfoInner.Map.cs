using System;
using UnityEngine;

// The half of StoryDataInfoInner that writes the maps in use over the defaults.
public partial class StoryDataInfoInner
{
	public virtual void SetMap()
	{
		AreaContentArr[0].Name = "东海之滨";
		AreaContentArr[0].PicID = 0;
		AreaContentArr[0].Describe = "妖怪出没的海边";
		AreaContentArr[1].Name = "西域荒原";
		AreaContentArr[1].PicID = 1;
		AreaContentArr[1].Describe = "风沙之中藏着古老的守卫";

		MapContentArr[0].AreaID = 0;
		MapContentArr[0].Name = "海边小村";
		MapContentArr[0].Level = 1;
		MapContentArr[0].Describe = "村外出现了妖怪，去看看吧";
		MapContentArr[0].PicID = 0;
		MapContentArr[0].BossID = 1;
		MapContentArr[0].MaxID = 3;
		MapContentArr[0].Film = new FilmContent();
		MapContentArr[0].Film.TalkDataArr = new FilmTalkContent[] {
			NewTalk(0, 2, -1, "村长", "村外的妖怪越来越多了，请你帮帮我们。"),
			NewTalk(0, -1, 1, "妖王", "想要过去，先打赢我的手下吧！") };
		SetNode(0, 0, "村口", "在村口游荡的小妖", "小妖", 0, 1, -1, 100, 10, 1);
		SetNode(0, 1, "树林", "树林里藏着更多的小妖", "小妖", 0, 2, -1, 120, 12, 1);
		SetNode(0, 2, "山洞", "妖王的手下守在山洞里", "妖将", 1, 3, 0, 200, 20, 1);
		MapContentArr[0].NodeContentArr[0].Film = new FilmContent();
		MapContentArr[0].NodeContentArr[0].Film.TalkDataArr = new FilmTalkContent[] {
			NewTalk(0, 2, -1, "少年", "这就是村口的妖怪吗？"),
			NewTalk(0, -1, 0, "小妖", "哪里来的小子，快走开！") };

		MapContentArr[1].AreaID = 0;
		MapContentArr[1].Name = "妖王山";
		MapContentArr[1].Level = 5;
		MapContentArr[1].Describe = "妖王就住在山顶的洞里";
		MapContentArr[1].PicID = 1;
		MapContentArr[1].BossID = 3;
		MapContentArr[1].MaxID = 4;
		SetNode(1, 0, "山脚", "山脚下有妖怪把守", "妖将", 2, 5, -1, 300, 30, 2);
		SetNode(1, 1, "山腰", "山路越来越难走", "妖将", 2, 6, -1, 320, 32, 2);
		SetNode(1, 2, "山顶", "山顶的风很大", "妖帅", 3, 7, 0, 350, 35, 2);
		SetNode(1, 3, "妖王洞", "妖王就在洞里等着你", "妖王", 3, 8, 1, 500, 50, 2);
	}

	// One stage: its boss card drops, and the last stage of a map has the boss look (type 1).
	public virtual void SetNode(int mapid, int nodeid, string name, string describe, string bossinfo, int bossid, int bosslevel, int skillid, int money, int exp, int action)
	{
		NodeContent node = MapContentArr[mapid].NodeContentArr[nodeid];
		node.Name = name;
		node.Describe = describe;
		node.BossContent = describe;
		node.BossInfo = bossinfo;
		node.BossID = bossid;
		node.BossLevel = bosslevel;
		node.SkillID = skillid;
		node.Money = money;
		node.Exp = exp;
		node.Action = action;
		node.TypeID = (nodeid == MapContentArr[mapid].MaxID - 1) ? 1 : 0;
		node.PicID = node.TypeID;
		node.Drop.DropList[0].DropID = bossid;
		node.Drop.DropList[0].DropType = (int) NL2DEnumInfo.REWRADTYPE.REWRADTYPE_CARD;
	}

	public virtual FilmTalkContent NewTalk(int backid, int leftid, int rightid, string headname, string content)
	{
		FilmTalkContent talk = new FilmTalkContent();
		talk.BackID = backid;
		talk.ShowLeftID = leftid;
		talk.ShowRightID = rightid;
		talk.HeadName = headname;
		talk.Content = content;
		return talk;
	}
}
