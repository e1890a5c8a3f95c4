/*
 * Builds a static table of achievement data, indexed by integer id, for hints, coin-style rewards
 * and two external name lists. The public int fields give each achievement an id from 0 to 38 and
 * a threshold count that is spliced into its hint text. Init must run before anything reads the
 * arrays: it allocates all four arrays and then calls InitAchievement once for every id, which
 * writes one slot in each array. Changing a Count field after Init does not change hints that were
 * already built.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// Every member is static, so the attribute has no instance fields to serialize, and the table
/// lives only in these static arrays.
/// </summary>
[Serializable]
public class ZGAchievement
{
    /// <summary>
    /// Ids run from 1 to 38 here; they are used directly as array indices in InitAchievement, so
    /// each must stay below Max and be unique.
    /// </summary>
    public static int BlastOffJaw = 1;
    public static int BlastOffArm = 2;
    public static int Progression1 = 3;
    public static int Progression2 = 4;
    public static int Progression3 = 5;
    public static int TotalHeadShots1 = 6;
    public static int TotalHeadShots2 = 7;
    public static int TotalHeadShots3 = 8;
    public static int TotalHeadShotsNoInfluence1 = 9;
    public static int TotalHeadShotsNoInfluence2 = 10;
    public static int TotalHeadShotsNoInfluence3 = 11;
    public static int HeadShotsFar1 = 12;
    public static int HeadShotsFar2 = 13;
    public static int HeadShotsFar3 = 14;
    public static int LimitedAmmo1 = 15;
    public static int LimitedAmmo2 = 16;
    public static int LimitedAmmo3 = 17;
    public static int AccumulateBulletsLimitedAmmo = 18;
    public static int BodyParts1 = 19;
    public static int BodyParts2 = 20;
    public static int BodyParts3 = 21;
    public static int BodyPartsInARow1 = 22;
    public static int BodyPartsInARow2 = 23;
    public static int BodyPartsInARow3 = 24;
    public static int TotalBodyParts1 = 25;
    public static int TotalBodyParts2 = 26;
    public static int TotalBodyParts3 = 27;
    public static int BlastArmsAndHead = 28;
    public static int ShootEveryBodyPartAndHead = 29;
    public static int Influence1 = 30;
    public static int Influence2 = 31;
    public static int Influence3 = 32;
    public static int Hardcore1 = 33;
    public static int Hardcore2 = 34;
    public static int Hardcore3 = 35;
    public static int HeadShots1 = 36;
    public static int HeadShots2 = 37;
    public static int HeadShots3 = 38;
    /// <summary>
    /// Max is one past the highest id (38), giving array slots 0 to 38; adding an achievement means
    /// raising Max as well.
    /// </summary>
    public static int Max = 39;
    /// <summary>
    /// Threshold counts for the tiered achievements; Init only uses them to format hint strings, so
    /// the tracking logic must read the same fields to stay consistent with the text.
    /// </summary>
    public static int TotalHeadShots1Count = 50;
    public static int TotalHeadShots2Count = 100;
    public static int TotalHeadShots3Count = 250;
    public static int TotalHeadShotsNoInfluence1Count = 10;
    public static int TotalHeadShotsNoInfluence2Count = 25;
    public static int TotalHeadShotsNoInfluence3Count = 50;
    public static int HeadShots1Count = 5;
    public static int HeadShots2Count = 10;
    public static int HeadShots3Count = 25;
    public static int LimitedAmmo1Count = 10;
    public static int LimitedAmmo2Count = 25;
    public static int LimitedAmmo3Count = 50;
    public static int Influence1Count = 10;
    public static int Influence2Count = 25;
    public static int Influence3Count = 50;
    public static int BodyParts1Count = 10;
    public static int BodyParts2Count = 25;
    public static int BodyParts3Count = 50;
    public static int BodyPartsInARow1Count = 5;
    public static int BodyPartsInARow2Count = 10;
    public static int BodyPartsInARow3Count = 25;
    public static int TotalBodyParts1Count = 25;
    public static int TotalBodyParts2Count = 50;
    public static int TotalBodyParts3Count = 100;
    public static int Hardcore1Count = 5;
    public static int Hardcore2Count = 10;
    public static int Hardcore3Count = 25;
    public static int HeadShotsFar1Count = 25;
    public static int HeadShotsFar2Count = 50;
    public static int HeadShotsFar3Count = 100;
    public static int AccumulateBulletsLimitedAmmoCount = 25;
    public static int Progression1Count = 20;
    public static int Progression2Count = 50;
    public static int Progression3Count = 100;
    /// <summary>
    /// Distance threshold for the far headshot tier, inserted into those hints followed by "m or
    /// more.".
    /// </summary>
    public static float HeadShotsFarDistance = 300f;
    /// <summary>
    /// MissZombie has no initializer, so it holds the default 0 and its entry occupies slot 0,
    /// which no other id uses.
    /// </summary>
    public static int MissZombie;
    /// <summary>
    /// Parallel arrays: slot i of each one describes achievement id i. They stay null until Init
    /// runs.
    /// </summary>
    public static UnityScript.Lang.Array m_Hints;
    public static UnityScript.Lang.Array m_Rewards;
    public static UnityScript.Lang.Array m_NGMedals;
    public static UnityScript.Lang.Array m_KongStats;

    /// <summary>
    /// Stores one achievement's data at index iAchievement in all four arrays, overwriting whatever
    /// was there. szName is not kept on its own; it is only copied into the medal or stats list
    /// when the matching flag is true.
    /// </summary>
    public static void InitAchievement(int iAchievement, string szName, string szHint, int iReward, bool bUseNameForNGMedal, bool bUseNameForKongStats)
    {
        m_Hints[iAchievement] = szHint;
        m_Rewards[iAchievement] = iReward;
        // A false flag stores an empty string rather than leaving the slot unset, so readers can
        // test for empty to skip an achievement. Every call in Init passes false, so both of these
        // arrays end up all empty strings.
        m_NGMedals[iAchievement] = (!bUseNameForNGMedal ? string.Empty : szName);
        m_KongStats[iAchievement] = (!bUseNameForKongStats ? string.Empty : szName);
    }

    /// <summary>
    /// Replaces the arrays on every call, so calling it again resets the table. It fills all 39
    /// slots: each id from 0 to 38 is passed to InitAchievement exactly once, and every reward is
    /// 50.
    /// </summary>
    public static void Init()
    {
        // All four arrays are sized to Max so that indices 0 to 38 exist.
        m_Hints = new UnityScript.Lang.Array(Max);
        // The arrays are allocated before any InitAchievement call, because that method indexes
        // into them.
        m_Rewards = new UnityScript.Lang.Array(Max);
        m_NGMedals = new UnityScript.Lang.Array(Max);
        m_KongStats = new UnityScript.Lang.Array(Max);
        // RuntimeServices.op_Addition concatenates a string with the int count. For example "Do a
        // total of " plus 50 plus " headshots." gives "Do a total of 50 headshots.".
        InitAchievement(TotalHeadShots1, "TotalHeadShots1", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do a total of ", TotalHeadShots1Count), " headshots."), 50, false, false);
        InitAchievement(TotalHeadShots2, "TotalHeadShots2", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do a total of ", TotalHeadShots2Count), " headshots."), 50, false, false);
        InitAchievement(TotalHeadShots3, "TotalHeadShots3", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do a total of ", TotalHeadShots3Count), " headshots."), 50, false, false);
        // The NoInfluence tiers use smaller counts (10, 25, 50) than the plain total tiers (50,
        // 100, 250), and their hints add "without influence.".
        InitAchievement(TotalHeadShotsNoInfluence1, "TotalHeadShotsNoInfluence1", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do a total of ", TotalHeadShotsNoInfluence1Count), " headshots without influence."), 50, false, false);
        InitAchievement(TotalHeadShotsNoInfluence2, "TotalHeadShotsNoInfluence2", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do a total of ", TotalHeadShotsNoInfluence2Count), " headshots without influence."), 50, false, false);
        InitAchievement(TotalHeadShotsNoInfluence3, "TotalHeadShotsNoInfluence3", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do a total of ", TotalHeadShotsNoInfluence3Count), " headshots without influence."), 50, false, false);
        // The ids named HeadShots, Influence and Hardcore appear in hints as Eagle Eye, Hurricane
        // and Survival mode, so the identifier does not match the mode name the player sees.
        InitAchievement(HeadShots1, "HeadShots1", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", HeadShots1Count), " headshots in Eagle Eye mode."), 50, false, false);
        InitAchievement(HeadShots2, "HeadShots2", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", HeadShots2Count), " headshots in Eagle Eye mode."), 50, false, false);
        InitAchievement(HeadShots3, "HeadShots3", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", HeadShots3Count), " headshots in Eagle Eye mode."), 50, false, false);
        InitAchievement(LimitedAmmo1, "LimitedAmmo1", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", LimitedAmmo1Count), " headshots in Limited Ammo mode."), 50, false, false);
        InitAchievement(LimitedAmmo2, "LimitedAmmo2", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", LimitedAmmo2Count), " headshots in Limited Ammo mode."), 50, false, false);
        InitAchievement(LimitedAmmo3, "LimitedAmmo3", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", LimitedAmmo3Count), " headshots in Limited Ammo mode."), 50, false, false);
        InitAchievement(Influence1, "Influence1", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", Influence1Count), " headshots in Hurricane mode."), 50, false, false);
        InitAchievement(Influence2, "Influence2", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", Influence2Count), " headshots in Hurricane mode."), 50, false, false);
        InitAchievement(Influence3, "Influence3", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", Influence3Count), " headshots in Hurricane mode."), 50, false, false);
        // BodyParts, BodyPartsInARow and TotalBodyParts share the Body Parts mode wording and
        // differ only in "in a row" and "a total of". TotalBodyParts uses 25, 50 and 100, while
        // BodyParts uses 10, 25 and 50.
        InitAchievement(BodyParts1, "BodyParts1", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Hit ", BodyParts1Count), " body parts in Body Parts mode."), 50, false, false);
        InitAchievement(BodyParts2, "BodyParts2", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Hit ", BodyParts2Count), " body parts in Body Parts mode."), 50, false, false);
        InitAchievement(BodyParts3, "BodyParts3", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Hit ", BodyParts3Count), " body parts in Body Parts mode."), 50, false, false);
        InitAchievement(BodyPartsInARow1, "BodyPartsInARow1", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Hit ", BodyPartsInARow1Count), " body parts in a row in Body Parts mode."), 50, false, false);
        InitAchievement(BodyPartsInARow2, "BodyPartsInARow2", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Hit ", BodyPartsInARow2Count), " body parts in a row in Body Parts mode."), 50, false, false);
        InitAchievement(BodyPartsInARow3, "BodyPartsInARow3", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Hit ", BodyPartsInARow3Count), " body parts in a row in Body Parts mode."), 50, false, false);
        InitAchievement(TotalBodyParts1, "TotalBodyParts1", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Hit a total of ", TotalBodyParts1Count), " body parts in Body Parts mode."), 50, false, false);
        InitAchievement(TotalBodyParts2, "TotalBodyParts2", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Hit a total of ", TotalBodyParts2Count), " body parts in Body Parts mode."), 50, false, false);
        InitAchievement(TotalBodyParts3, "TotalBodyParts3", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Hit a total of ", TotalBodyParts3Count), " body parts in Body Parts mode."), 50, false, false);
        InitAchievement(Hardcore1, "Hardcore1", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", Hardcore1Count), " headshots in Survival mode."), 50, false, false);
        InitAchievement(Hardcore2, "Hardcore2", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", Hardcore2Count), " headshots in Survival mode."), 50, false, false);
        InitAchievement(Hardcore3, "Hardcore3", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", Hardcore3Count), " headshots in Survival mode."), 50, false, false);
        // Four nested additions build the text. With HeadShotsFar1Count 25 it begins "Do 25
        // headshots from ", then appends the float distance and "m or more."; the way 300f is
        // turned into text is left to the runtime's conversion.
        InitAchievement(HeadShotsFar1, "HeadShotsFar1", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", HeadShotsFar1Count), " headshots from "), HeadShotsFarDistance), "m or more."), 50, false, false);
        InitAchievement(HeadShotsFar2, "HeadShotsFar2", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", HeadShotsFar2Count), " headshots from "), HeadShotsFarDistance), "m or more."), 50, false, false);
        InitAchievement(HeadShotsFar3, "HeadShotsFar3", RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Do ", HeadShotsFar3Count), " headshots from "), HeadShotsFarDistance), "m or more."), 50, false, false);
        // A single-tier achievement with no 2 or 3 variant; its hint uses
        // AccumulateBulletsLimitedAmmoCount (25).
        InitAchievement(AccumulateBulletsLimitedAmmo, "AccumulateBulletsLimitedAmmo", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Accumulate ", AccumulateBulletsLimitedAmmoCount), " bullets in Limited Ammo mode."), 50, false, false);
        // The one-off achievements have fixed hints with no count, so no Count field exists for
        // them.
        InitAchievement(BlastOffArm, "BlastOffArm", "Blast a zombie's arm off.", 50, false, false);
        InitAchievement(BlastArmsAndHead, "BlastArmsAndHead", "Blast two arms off and then do a headshot.", 50, false, false);
        InitAchievement(ShootEveryBodyPartAndHead, "ShootEveryBodyPartAndHead", "Shoot the torso, arms and legs and do a headshot.", 50, false, false);
        InitAchievement(BlastOffJaw, "BlastOffJaw", "Blast a zombie's jaw off.", 50, false, false);
        // Because MissZombie is 0, this call fills slot 0 of each array.
        InitAchievement(MissZombie, "MissZombie", "Miss a shot.", 50, false, false);
        // The progression hints refer to a difficulty level rather than a hit count, using 20, 50
        // and 100.
        InitAchievement(Progression1, "Progression1", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Reach difficulty ", Progression1Count), " in normal mode."), 50, false, false);
        InitAchievement(Progression2, "Progression2", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Reach difficulty ", Progression2Count), " in normal mode."), 50, false, false);
        // The last call writes id 5. After this every slot from 0 to 38 has a hint, a reward of 50
        // and empty medal and stats names.
        InitAchievement(Progression3, "Progression3", RuntimeServices.op_Addition(RuntimeServices.op_Addition("Reach difficulty ", Progression3Count), " in normal mode."), 50, false, false);
    }
}
