/*
 * Holds the player's progress, settings, records and score lists, and stores them in PlayerPrefs
 * with one string key per public field, named after the field. Save writes every public field and
 * joins list fields with commas. Load starts from a fresh object with its defaults and overwrites
 * only the fields that have a saved key, so a field with no saved key keeps its default.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// What the game keeps about the player between runs, saved field by field in PlayerPrefs.
/// </summary>
[Serializable]
public class ZGPlayerInfo
{
	public int m_iProgressionLevel;
	public bool m_bHasPreviousSpawnParams;
	public float m_fSpawnDistance;
	public float m_fWindStrength;
	public float m_fWindAngle;
	public bool m_bSeenEnding;
	public bool m_bEverSeenEnding;
	public bool m_bSeenRate;
	public bool m_bSeenAimTutorial;
	public bool m_bSeenNewAimTutorial;
	public bool m_bMusicOn = true;
	public bool m_bSoundOn = true;
	public bool m_bVoicesOn = true;
	public int m_iTotalHeadshots;
	public int m_iTotalHeadshotsNoInfluence;
	public int m_iFarHeadshots;
	public int m_iTotalBodyParts;
	public int m_iBestHeadshots;
	public int m_iBestLimitedAmmo;
	public int m_iBestInfluence;
	public int m_iBestBodyParts;
	public int m_iBestBodyPartsInARow;
	public int m_iBestHardcore;
	public Array m_completedAchievements = new Array();
	public Array m_LimitedAmmoScores = new Array();
	public Array m_BodyPartsScores = new Array();
	public Array m_InfluenceScores = new Array();
	public Array m_HardcoreScores = new Array();
	public Array m_HeadshotsScores = new Array();
	public Array m_GrenadeScores = new Array();

	public ZGPlayerInfo()
	{
		// One false entry per achievement index, from 0 up to ZGAchievement.Max.
		for (var i = 0; i < ZGAchievement.Max; i++)
			m_completedAchievements.Add(false);
	}

	public virtual void Save()
	{
		foreach (var field in GetType().GetFields())
		{
			var value = field.GetValue(this);
			// Lists become e.g. "3,5,2" or "True,False"; other values use the invariant culture,
			// so floats are saved with a dot.
			PlayerPrefs.SetString(field.Name, value is Array ? string.Join(",", ((Array)value).Cast<object>()) : Convert.ToString(value, CultureInfo.InvariantCulture));
		}
		PlayerPrefs.Save();
	}

	public static ZGPlayerInfo Load()
	{
		var info = new ZGPlayerInfo();
		foreach (var field in typeof(ZGPlayerInfo).GetFields())
		{
			if (!PlayerPrefs.HasKey(field.Name))
				continue;
			var szValue = PlayerPrefs.GetString(field.Name);
			if (field.FieldType == typeof(Array))
				field.SetValue(info, new Array(szValue.Split(',').Where(sz => sz != "").Select(ParseItem).ToArray()));
			else
				field.SetValue(info, Convert.ChangeType(szValue, field.FieldType, CultureInfo.InvariantCulture));
		}
		return info;
	}

	// The saved lists hold whole numbers (scores) or true and false (achievements).
	static object ParseItem(string szItem)
	{
		int iValue;
		// Whole numbers come back as int; anything else must be True or False, or bool.Parse
		// throws.
		return int.TryParse(szItem, out iValue) ? (object)iValue : bool.Parse(szItem);
	}
}
