using System;

// Player tables (PackData.PlayerInfoManager).
[Serializable]
public class PlayerDataInfo
{
	private static int MaxCardLevel = 50;

	// Total exp a card of a star needs to reach a level: [star, level].
	public int[,] CardLevelUpExpArr;
	// Leadership a card of a star takes in the formation.
	public int[] CardStarLeadershipArr = new int[] { 0, 2, 3, 5, 8, 12 };

	public PlayerDataInfo()
	{
		CardLevelUpExpArr = new int[CardDataInfo.MaxStarNum + 1, MaxCardLevel + 1];
		for (int s = 0; s <= CardDataInfo.MaxStarNum; s++)
			for (int l = 1; l <= MaxCardLevel; l++)
				CardLevelUpExpArr[s, l] = 50 * (s + 1) * l * (l - 1);
	}
}
