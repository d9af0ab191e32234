using UnityEngine;
using System;
using System.Collections;

[Serializable()]
public class StoryCore
{
    // True while the story holds the finished battle for its bonus (the fight UI shows the bonus panel meanwhile).
    public bool WaitForBattle = false;
    public float BonusTime = 2.0f;
    // Time the fight UI gets to start the closing film once the bonus is over (it refreshes every 0.3 s).
    public float FilmCheckTime = 0.5f;

    public IEnumerator ShowBonus()
    {
        WaitForBattle = true;
        yield return new WaitForSeconds(BonusTime);
        WaitForBattle = false;
    }
}
