public partial class ZGGame : DTMonoBehaviour
{
	/// <summary>
	/// Checks each achievement tier in a fixed order. A tier whose flag in m_completedAchievements
	/// is not true and whose player stat has reached its Count threshold is passed to
	/// CompleteAchievement. The flag array entries go through the Boo runtime ToBool, so non-bool
	/// entries are read as truthy or falsy. Each check is guarded only by that flag, so a tier is
	/// completed again on a later call only if its flag stays false.
	/// </summary>
	public  virtual  void CheckAchievements()
	{
		// Each stat has three tiers tested one after another, and the tests do not depend on each
		// other. If the headshot total jumps past TotalHeadShots3Count while no tier is flagged,
		// all three headshot blocks fire in the same call.
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShots1]) && m_PlayerInfo.m_iTotalHeadshots >= ZGAchievement.TotalHeadShots1Count)
		{
			CompleteAchievement(ZGAchievement.TotalHeadShots1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShots2]) && m_PlayerInfo.m_iTotalHeadshots >= ZGAchievement.TotalHeadShots2Count)
		{
			CompleteAchievement(ZGAchievement.TotalHeadShots2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShots3]) && m_PlayerInfo.m_iTotalHeadshots >= ZGAchievement.TotalHeadShots3Count)
		{
			CompleteAchievement(ZGAchievement.TotalHeadShots3);
		}
		// Tiers that share a name prefix read the same stat, which is tracked apart from the plain
		// headshot total.
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShotsNoInfluence1]) && m_PlayerInfo.m_iTotalHeadshotsNoInfluence >= ZGAchievement.TotalHeadShotsNoInfluence1Count)
		{
			CompleteAchievement(ZGAchievement.TotalHeadShotsNoInfluence1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShotsNoInfluence2]) && m_PlayerInfo.m_iTotalHeadshotsNoInfluence >= ZGAchievement.TotalHeadShotsNoInfluence2Count)
		{
			CompleteAchievement(ZGAchievement.TotalHeadShotsNoInfluence2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShotsNoInfluence3]) && m_PlayerInfo.m_iTotalHeadshotsNoInfluence >= ZGAchievement.TotalHeadShotsNoInfluence3Count)
		{
			CompleteAchievement(ZGAchievement.TotalHeadShotsNoInfluence3);
		}
		// From here the tiers compare best-value fields such as m_iBestHeadshots instead of
		// lifetime totals, except for the TotalBodyParts, far-headshot and progression tiers.
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShots1]) && m_PlayerInfo.m_iBestHeadshots >= ZGAchievement.HeadShots1Count)
		{
			CompleteAchievement(ZGAchievement.HeadShots1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShots2]) && m_PlayerInfo.m_iBestHeadshots >= ZGAchievement.HeadShots2Count)
		{
			CompleteAchievement(ZGAchievement.HeadShots2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShots3]) && m_PlayerInfo.m_iBestHeadshots >= ZGAchievement.HeadShots3Count)
		{
			CompleteAchievement(ZGAchievement.HeadShots3);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.LimitedAmmo1]) && m_PlayerInfo.m_iBestLimitedAmmo >= ZGAchievement.LimitedAmmo1Count)
		{
			CompleteAchievement(ZGAchievement.LimitedAmmo1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.LimitedAmmo2]) && m_PlayerInfo.m_iBestLimitedAmmo >= ZGAchievement.LimitedAmmo2Count)
		{
			CompleteAchievement(ZGAchievement.LimitedAmmo2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.LimitedAmmo3]) && m_PlayerInfo.m_iBestLimitedAmmo >= ZGAchievement.LimitedAmmo3Count)
		{
			CompleteAchievement(ZGAchievement.LimitedAmmo3);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.Influence1]) && m_PlayerInfo.m_iBestInfluence >= ZGAchievement.Influence1Count)
		{
			CompleteAchievement(ZGAchievement.Influence1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.Influence2]) && m_PlayerInfo.m_iBestInfluence >= ZGAchievement.Influence2Count)
		{
			CompleteAchievement(ZGAchievement.Influence2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.Influence3]) && m_PlayerInfo.m_iBestInfluence >= ZGAchievement.Influence3Count)
		{
			CompleteAchievement(ZGAchievement.Influence3);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyParts1]) && m_PlayerInfo.m_iBestBodyParts >= ZGAchievement.BodyParts1Count)
		{
			CompleteAchievement(ZGAchievement.BodyParts1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyParts2]) && m_PlayerInfo.m_iBestBodyParts >= ZGAchievement.BodyParts2Count)
		{
			CompleteAchievement(ZGAchievement.BodyParts2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyParts3]) && m_PlayerInfo.m_iBestBodyParts >= ZGAchievement.BodyParts3Count)
		{
			CompleteAchievement(ZGAchievement.BodyParts3);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyPartsInARow1]) && m_PlayerInfo.m_iBestBodyPartsInARow >= ZGAchievement.BodyPartsInARow1Count)
		{
			CompleteAchievement(ZGAchievement.BodyPartsInARow1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyPartsInARow2]) && m_PlayerInfo.m_iBestBodyPartsInARow >= ZGAchievement.BodyPartsInARow2Count)
		{
			CompleteAchievement(ZGAchievement.BodyPartsInARow2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.BodyPartsInARow3]) && m_PlayerInfo.m_iBestBodyPartsInARow >= ZGAchievement.BodyPartsInARow3Count)
		{
			CompleteAchievement(ZGAchievement.BodyPartsInARow3);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalBodyParts1]) && m_PlayerInfo.m_iTotalBodyParts >= ZGAchievement.TotalBodyParts1Count)
		{
			CompleteAchievement(ZGAchievement.TotalBodyParts1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalBodyParts2]) && m_PlayerInfo.m_iTotalBodyParts >= ZGAchievement.TotalBodyParts2Count)
		{
			CompleteAchievement(ZGAchievement.TotalBodyParts2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalBodyParts3]) && m_PlayerInfo.m_iTotalBodyParts >= ZGAchievement.TotalBodyParts3Count)
		{
			CompleteAchievement(ZGAchievement.TotalBodyParts3);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.Hardcore1]) && m_PlayerInfo.m_iBestHardcore >= ZGAchievement.Hardcore1Count)
		{
			CompleteAchievement(ZGAchievement.Hardcore1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.Hardcore2]) && m_PlayerInfo.m_iBestHardcore >= ZGAchievement.Hardcore2Count)
		{
			CompleteAchievement(ZGAchievement.Hardcore2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.Hardcore3]) && m_PlayerInfo.m_iBestHardcore >= ZGAchievement.Hardcore3Count)
		{
			CompleteAchievement(ZGAchievement.Hardcore3);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShotsFar1]) && m_PlayerInfo.m_iFarHeadshots >= ZGAchievement.HeadShotsFar1Count)
		{
			CompleteAchievement(ZGAchievement.HeadShotsFar1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShotsFar2]) && m_PlayerInfo.m_iFarHeadshots >= ZGAchievement.HeadShotsFar2Count)
		{
			CompleteAchievement(ZGAchievement.HeadShotsFar2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.HeadShotsFar3]) && m_PlayerInfo.m_iFarHeadshots >= ZGAchievement.HeadShotsFar3Count)
		{
			CompleteAchievement(ZGAchievement.HeadShotsFar3);
		}
		// m_iProgressionLevel is stored zero-based: a stored 0 is shown as difficulty 1 elsewhere
		// in this class. The Progression thresholds are compared with the stored value as it is.
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression1]) && m_PlayerInfo.m_iProgressionLevel >= ZGAchievement.Progression1Count)
		{
			CompleteAchievement(ZGAchievement.Progression1);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression2]) && m_PlayerInfo.m_iProgressionLevel >= ZGAchievement.Progression2Count)
		{
			CompleteAchievement(ZGAchievement.Progression2);
		}
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression3]) && m_PlayerInfo.m_iProgressionLevel >= ZGAchievement.Progression3Count)
		{
			CompleteAchievement(ZGAchievement.Progression3);
		}
	}

	/// <summary>
	/// Maps a mode id to the player's score list for that mode through a chain of equality tests.
	/// It returns the list object held in m_PlayerInfo, so a caller that adds to it changes the
	/// player's data directly. A mode matching none of the six tests returns null.
	/// </summary>
	public  virtual  UnityScript.Lang.Array GetLocalScores(int iMode)
	{
		UnityScript.Lang.Array aScores = null;
		if (ZGGame.Mode_HeadShots == iMode)
		{
			aScores = m_PlayerInfo.m_HeadshotsScores;
		}
		else
		{
			if (ZGGame.Mode_LimitedAmmo == iMode)
			{
				aScores = m_PlayerInfo.m_LimitedAmmoScores;
			}
			else
			{
				if (ZGGame.Mode_Influence == iMode)
				{
					aScores = m_PlayerInfo.m_InfluenceScores;
				}
				else
				{
					if (ZGGame.Mode_Hardcore == iMode)
					{
						aScores = m_PlayerInfo.m_HardcoreScores;
					}
					else
					{
						if (ZGGame.Mode_BodyParts == iMode)
						{
							aScores = m_PlayerInfo.m_BodyPartsScores;
						}
						else
						{
							if (ZGGame.Mode_Grenade == iMode)
							{
								aScores = m_PlayerInfo.m_GrenadeScores;
							}
						}
					}
				}
			}
		}
		return aScores;
	}

	/// <summary>
	/// Records the current zombie count in the current mode's list. A count of zero or less is
	/// never recorded. The list is kept in descending order.
	/// </summary>
	public  virtual  void PostLocalScore()
	{
		if (m_iZombies > 0)
		{
			// m_iMode must be one of the six modes GetLocalScores maps; for any other mode aScores
			// is null here.
			UnityScript.Lang.Array aScores = GetLocalScores(m_iMode);
			aScores.Add(m_iZombies);
			// Sorting ascending and then reversing gives highest-first order. For example, [30,
			// 10] plus 20 becomes [10, 20, 30] after the sort and [30, 20, 10] after the reverse.
			aScores.Sort();
			aScores.Reverse();
		}
	}

	/// <summary>
	/// Fills the hint sheet with a title and instructions for one game mode, then switches to the
	/// hint state. The hint id is kept in m_iHint, so OnHintOK knows which mode to start when the
	/// sheet is dismissed. An id matching no branch leaves both strings null, and null is written
	/// to the labels.
	/// </summary>
	public  virtual  void ShowHint(int iHint)
	{
		m_iHint = iHint;
		string szTitle = null;
		string szHint = null;
		if (ZGGame.Hint_Progression == m_iHint)
		{
			szTitle = "How To Play";
			// Every branch picks mouse-and-keyboard wording or touch wording from m_bIsTouch.
			szHint = !m_bIsTouch ? "100 difficulty levels.\nInfinite ammo.\n\nClick and hold to aim.\nRelease to fire.\nClick and hold or use WASD/Arrows to influence the bullet's trajectory." : "100 difficulty levels.\nInfinite ammo.\n\nTouch and hold the aim area to aim.\nTouch and hold the fire area to fire.\nTouch and hold to influence the bullet's trajectory.";
		}
		else
		{
			if (ZGGame.Hint_LimitedAmmo == m_iHint)
			{
				szTitle = "How To Play";
				// Ammo figures are concatenated from the class constants, so the text follows any
				// change to LimitedAmmoModeBullets, BulletsPerKill or BulletsPerKillPlus.
				szHint = !m_bIsTouch ? ZGGame.LimitedAmmoModeBullets + " bullets.\n" + ZGGame.BulletsPerKill + " bullets per headshot.\n" + ZGGame.BulletsPerKillPlus + " bullets per one-shot headshot.\n\nClick and hold to aim.\nRelease to fire.\nClick and hold or use WASD/Arrows to influence the bullet's trajectory." : ZGGame.LimitedAmmoModeBullets + " bullets.\n" + ZGGame.BulletsPerKill + " bullets per headshot.\n" + ZGGame.BulletsPerKillPlus + " bullets per one-shot headshot.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to fire.\nTouch & hold to influence the trajectory.";
			}
			else
			{
				if (ZGGame.Hint_BodyParts == m_iHint)
				{
					szTitle = "How To Play";
					szHint = !m_bIsTouch ? "Hit the indicated body parts.\n" + ZGGame.BodyPartsModeBullets + " misses allowed.\n\nClick and hold to aim.\nRelease to fire.\nClick and hold or use WASD/Arrows to influence the bullet's trajectory." : "Hit the indicated body parts.\n" + ZGGame.BodyPartsModeBullets + " misses allowed.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to fire.\nTouch & hold to influence the trajectory.";
				}
				else
				{
					if (ZGGame.Hint_Influence == m_iHint)
					{
						szTitle = "How To Play";
						szHint = !m_bIsTouch ? "Varying wind strength and direction.\nHigh bullet influence.\nNo gravity.\n" + ZGGame.InfluenceModeBullets + " misses allowed.\n\nClick and hold to aim.\nRelease to fire.\nClick and hold or use WASD/Arrows to influence the bullet's trajectory." : "Varying wind strength and direction.\nHigh bullet influence.\nNo gravity.\n" + ZGGame.InfluenceModeBullets + " misses allowed.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to fire.\nTouch & hold to influence the trajectory.";
					}
					else
					{
						if (ZGGame.Hint_Hardcore == m_iHint)
						{
							szTitle = "How To Play";
							// This text has no trajectory-influence line, matching its "No bullet
							// influence" rule.
							szHint = !m_bIsTouch ? "No bullet influence.\n" + ZGGame.HardcoreModeBullets + " misses allowed.\n\nClick and hold to aim.\nRelease to fire." : "No bullet influence.\n" + ZGGame.HardcoreModeBullets + " misses allowed.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to fire.";
						}
						else
						{
							if (ZGGame.Hint_Headshots == m_iHint)
							{
								szTitle = "How To Play";
								szHint = !m_bIsTouch ? "Do as many headshots in a row as you can.\n\nClick and hold to aim.\nRelease to fire.\nClick and hold or use WASD/Arrows to influence the bullet's trajectory." : "Do as many headshots in a row as you can.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to fire.\nTouch & hold to influence the trajectory.";
							}
							else
							{
								if (ZGGame.Hint_Grenade == m_iHint)
								{
									szTitle = "How To Play";
									szHint = !m_bIsTouch ? ZGGame.GrenadeModeGrenades + " grenades.\n" + ZGGame.GrenadesPerKill + " grenade per kill.\n" + ZGGame.GrenadesPerKillPlus + " grenades per one-shot kill.\n\nClick and hold to aim.\nRelease to throw.\nClick and hold or use WASD/Arrows to influence the grenade's trajectory." : ZGGame.GrenadeModeGrenades + " grenades.\n" + ZGGame.GrenadesPerKill + " grenade per kill.\n" + ZGGame.GrenadesPerKillPlus + " grenades per one-shot kill.\n\nTouch & hold on the left to aim.\nTouch & hold on the right to throw.\nTouch & hold to influence the trajectory.";
								}
							}
						}
					}
				}
			}
		}
		((SpriteText)m_SheetHint.transform.Find("Title").GetComponent(typeof(SpriteText))).Text = szTitle;
		((SpriteText)m_SheetHint.transform.Find("Hint").GetComponent(typeof(SpriteText))).Text = szHint;
		// The state changes only after both labels are written, so the sheet shows the new text
		// when it appears.
		SetState(ZGGame.State_Hint);
	}

	/// <summary>
	/// Presses the OK button visually, then starts the mode that matches the hint id stored by the
	/// last ShowHint. An unmatched id only animates the button.
	/// </summary>
	public  virtual  void OnHintOK()
	{
		PunchButton(m_SheetHint.transform.Find("ButtonOk").gameObject);
		if (ZGGame.Hint_Progression == m_iHint)
		{
			OnProgression();
		}
		else
		{
			if (ZGGame.Hint_LimitedAmmo == m_iHint)
			{
				OnLimitedAmmo();
			}
			else
			{
				if (ZGGame.Hint_BodyParts == m_iHint)
				{
					OnBodyParts();
				}
				else
				{
					if (ZGGame.Hint_Influence == m_iHint)
					{
						OnInfluence();
					}
					else
					{
						if (ZGGame.Hint_Hardcore == m_iHint)
						{
							OnHardcore();
						}
						else
						{
							if (ZGGame.Hint_Headshots == m_iHint)
							{
								OnHeadShots();
							}
							else
							{
								if (ZGGame.Hint_Grenade == m_iHint)
								{
									OnGrenade();
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Dismisses the rating sheet through the HideSheet coroutine and does nothing else.
	/// </summary>
	public  virtual  void OnRateIgnore()
	{
		StartCoroutine_Auto(HideSheet());
	}

	/// <summary>
	/// Hides the sheet and opens a store page. The build flags are tested in order and the first
	/// true one picks the page. When none is set, the last page is used.
	/// </summary>
	public  virtual  void OnRateRate()
	{
		StartCoroutine_Auto(HideSheet());
		if (IsQuatanexVersion)
		{
			UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.letanginc.rangeofthedead");
		}
		else
		{
			if (IsSuperZombieHunterVersion)
			{
				UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.solmeno.superzombiehunter");
			}
			else
			{
				if (IsAmazonVersion)
				{
					UnityEngine.Application.OpenURL("http://www.amazon.com/SolmeNo-Range-the-Dead/dp/B008JDC4UY");
				}
				else
				{
					UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=com.solmeno.rangeofthedead");
				}
			}
		}
	}

	/// <summary>
	/// Stores the confirmation id for the Yes and No handlers, writes its message and enters the
	/// confirmation state. Only NewProgression has a message; any other id writes null text.
	/// </summary>
	public  virtual  void ShowConfirmation(int iConfirmation)
	{
		m_iConfirmation = iConfirmation;
		string szMessage = null;
		if (ZGGame.Confirmation_NewProgression == iConfirmation)
		{
			// The shown level is capped at the last level and made one-based. A stored level of 4
			// shows "5/N", and any stored level at or beyond N-1 shows "N/N".
			szMessage = "I'm currently at difficulty " + (UnityEngine.Mathf.Min(m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1) + 1) + "/" + ZGGame.NbProgressionLevels + ".\n\nI can continue practicing at my current level or restart at difficulty 1.";
		}
		((SpriteText)m_SheetConfirmation.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = szMessage;
		SetState(ZGGame.State_Confirmation);
	}

	/// <summary>
	/// For a new progression, Yes keeps the stored level and starts progression mode from it.
	/// </summary>
	public  virtual  void OnConfirmationYes()
	{
		PunchButton(m_SheetConfirmation.transform.Find("ButtonYes").gameObject);
		if (ZGGame.Confirmation_NewProgression == m_iConfirmation)
		{
			StartProgressionMode();
		}
	}

	/// <summary>
	/// No restarts from difficulty 1. It clears the level, the seen-ending flag and the saved spawn
	/// parameters before StartProgressionMode runs, so that call reads the reset values.
	/// </summary>
	public  virtual  void OnConfirmationNo()
	{
		PunchButton(m_SheetConfirmation.transform.Find("ButtonNo").gameObject);
		if (ZGGame.Confirmation_NewProgression == m_iConfirmation)
		{
			m_PlayerInfo.m_iProgressionLevel = 0;
			m_PlayerInfo.m_bSeenEnding = false;
			m_PlayerInfo.m_bHasPreviousSpawnParams = false;
			StartProgressionMode();
		}
	}

	public  virtual  void OnConfirmationBack()
	{
		PunchButton(m_SheetConfirmation.transform.Find("ButtonBack").gameObject);
		HideConfirmation();
	}

	/// <summary>
	/// Returns to whatever state m_iPreviousState holds rather than to a fixed menu.
	/// </summary>
	public  virtual  void HideConfirmation()
	{
		SetState(m_iPreviousState);
	}

	/// <summary>
	/// Tweens the camera field of view over half a second, from its current value to the aim FOV or
	/// the base FOV. Starting from the current value lets a reversal mid-tween continue smoothly.
	/// iTween calls OnFOVUpdate by name on this GameObject on each step.
	/// </summary>
	public  virtual  void SetAimZoom(bool bAim)
	{
		iTween.ValueTo(gameObject, iTween.Hash(new System.Object[]{"from", m_Camera.fieldOfView, "to", !bAim ? m_fBaseFOV : m_fAimFOV, "time", 0.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutQuad}));
	}

	/// <summary>
	/// Moves m_vAimPos toward m_vNewPos, or snaps it there when bForce is true. It then turns the
	/// offset from the press point into m_fAimX and m_fAimY in the range -1 to 1. For example, a
	/// press at x 100, aim at x 250 and a maximum of 300 give 0.5. An aim at x 500 gives 1.33,
	/// which is clamped to 1.
	/// </summary>
	public  virtual  void UpdateAimingValues(bool bForce)
	{
		if (bForce)
		{
			m_vAimPos.x = m_vNewPos.x;
			m_vAimPos.y = m_vNewPos.y;
		}
		else
		{
			// The smoothing is scaled by Time.deltaTime with a rate of 10 on each axis, so it
			// depends on frame time rather than frame count.
			m_vAimPos.x = Maths.DeltaInterpolateTo(m_vAimPos.x, m_vNewPos.x, UnityEngine.Time.deltaTime, 10);
			m_vAimPos.y = Maths.DeltaInterpolateTo(m_vAimPos.y, m_vNewPos.y, UnityEngine.Time.deltaTime, 10);
		}
		float fMaxAimingX = 0;
		float fMaxAimingY = 0;
		// Touch and mouse input have separate maximum aiming distances.
		if (m_bIsTouch)
		{
			fMaxAimingX = m_fMaxTouchAimingX;
			fMaxAimingY = m_fMaxTouchAimingY;
		}
		else
		{
			fMaxAimingX = m_fMaxAimingX;
			fMaxAimingY = m_fMaxAimingY;
		}
		m_fAimX = UnityEngine.Mathf.Clamp((m_vAimPos.x-m_vPressPos.x)/fMaxAimingX, -1, 1);
		m_fAimY = UnityEngine.Mathf.Clamp((m_vAimPos.y-m_vPressPos.y)/fMaxAimingY, -1, 1);
	}

	/// <summary>
	/// Positions the crosshair from the current aim. With touch it is placed from the normalized
	/// aim values; with a mouse it follows the pointer. In both cases only x and y are written, and
	/// the crosshair keeps its z.
	/// </summary>
	public  virtual  void UpdateCrosshair()
	{
		if (m_bIsTouch)
		{
			UnityEngine.Vector3 v = m_Crosshair.transform.position;
			// The normalized aim is scaled by the ruler range and m_fInchRatio, so an aim of 0.5
			// puts the crosshair at half the ruler range from the origin.
			v.x = m_fAimX*m_fRulerBarHRange*m_fInchRatio;
			v.y = m_fAimY*m_fRulerBarYRange*m_fInchRatio;
			m_Crosshair.transform.position = v;
		}
		else
		{
			// The pointer position is projected through the 2D camera at its near clip plane to
			// get a world point.
			UnityEngine.Vector3 vNew = m_Camera2D.ScreenToWorldPoint(new UnityEngine.Vector3(m_vAimPos.x, m_vAimPos.y, m_Camera2D.nearClipPlane));
			UnityEngine.Vector3 v = m_Crosshair.transform.position;
			v.x = vNew.x;
			v.y = vNew.y;
			m_Crosshair.transform.position = v;
		}
	}

	/// <summary>
	/// Unlocks modes by the one-based difficulty, fLevel. The thresholds are limited ammo 10, body
	/// parts 25, grenade 40, influence 50, hardcore 75 and headshots 100. Any other mode id returns
	/// false. For example, a stored level of 39 gives fLevel 40, which unlocks grenade but not
	/// influence.
	/// </summary>
	public  virtual  bool IsGameModeUnlocked(int iMode)
	{
		float fLevel = m_PlayerInfo.m_iProgressionLevel+1;
		return iMode != ZGGame.Mode_LimitedAmmo ? iMode != ZGGame.Mode_BodyParts ? iMode != ZGGame.Mode_Influence ? iMode != ZGGame.Mode_Hardcore ? iMode != ZGGame.Mode_HeadShots ? iMode == ZGGame.Mode_Grenade && fLevel >= 40 : fLevel >= 100 : fLevel >= 75 : fLevel >= 50 : fLevel >= 25 : fLevel >= 10;
	}

	/// <summary>
	/// Converts a pixel position to world space with a given screen alignment and then forces z. It
	/// writes the alignment into the shared m_ScreenPlacement component, and that alignment stays
	/// set after the call.
	/// </summary>
	public  virtual  UnityEngine.Vector3 GetScreenPos(int x, int y, float z, EZScreenPlacement.HORIZONTAL_ALIGN h, EZScreenPlacement.VERTICAL_ALIGN v)
	{
		m_ScreenPlacement.relativeTo.horizontal = h;
		m_ScreenPlacement.relativeTo.vertical = v;
		UnityEngine.Vector3 vPos = m_ScreenPlacement.ScreenPosToWorldPos(new UnityEngine.Vector3(x, y, 0));
		vPos.z = z;
		return vPos;
	}

	/// <summary>
	/// Coroutine that swaps the tutorial label. If a tutorial is already showing, it stops that
	/// label's tweens and waits 0.1 seconds before changing anything. An id of -1 hides the label,
	/// and any other id selects the sprite frame with the same index.
	/// </summary>
	public  virtual  System.Collections.IEnumerator ShowTutorial(int iTutorial)
	{
		if (m_iTutorial != -1)
		{
			iTween.Stop(m_TutorialLabel.gameObject);
			yield return new UnityEngine.WaitForSeconds(0.1f);
		}
		m_iTutorial = iTutorial;
		m_TutorialLabel.gameObject.SetActiveRecursively(iTutorial != -1);
		if (iTutorial != -1)
		{
			SetSpriteFrame(m_TutorialLabel.gameObject, m_iTutorial);
		}
		// Starts a new pulse chain even when the label was just hidden. The iTween.Stop above is
		// what ends the previous chain.
		DoTutorialScalePulse();
	}

	/// <summary>
	/// Sets the label scale to 0.4, then animates it from 0.425 back down to 0.4 over half a
	/// second. On completion it calls itself, so the pulse repeats until iTween.Stop is called on
	/// the label.
	/// </summary>
	public  virtual  void DoTutorialScalePulse()
	{
		UnityEngine.Vector3 vScale = m_TutorialLabel.localScale;
		vScale.x = 0.4f;
		vScale.y = 0.4f;
		m_TutorialLabel.localScale = vScale;
		iTween.ScaleFrom(m_TutorialLabel.gameObject, iTween.Hash(new System.Object[]{"x", 0.425f, "y", 0.425f, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", gameObject, "oncomplete", "DoTutorialScalePulse"}));
	}

	/// <summary>
	/// Repeats a 0.1-second fade from alpha 0.5 down to 0.2 on the influence indicator, or from 0
	/// to 0 when hidden. The loop keeps running while the indicator is hidden, so a change to
	/// m_bInfluenceIndicatorVisible takes effect on the next cycle.
	/// </summary>
	public  virtual  void DoInfluenceIndicatorPulse()
	{
		UnityEngine.Vector3 vScale = m_InfluenceIndicator.localScale;
		vScale.z = 1;
		vScale.x = 2;
		m_InfluenceIndicator.localScale = vScale;
		UnityEngine.Color c = m_InfluenceIndicator.renderer.material.color;
		c.a = !m_bInfluenceIndicatorVisible ? 0 : 0.2f;
		m_InfluenceIndicator.renderer.material.color = c;
		iTween.FadeFrom(m_InfluenceIndicator.gameObject, iTween.Hash(new System.Object[]{"alpha", !m_bInfluenceIndicatorVisible ? 0 : 0.5f, "time", 0.1f, "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", gameObject, "oncomplete", "DoInfluenceIndicatorPulse"}));
	}

	/// <summary>
	/// Appends one line to the on-screen debug text each call.
	/// </summary>
	public  virtual  void AddDebug(string szDebug)
	{
		m_Debug.Text = m_Debug.Text + (szDebug + "\n");
	}

	public  virtual  void OnResultNamePressed()
	{
	}

	/// <summary>
	/// Weapon switching is ignored while the grenade is the current weapon.
	/// </summary>
	public virtual  void OnSwitchWeapon()
	{
		if (m_Weapon == m_Grenade)
		{
			return;
		}
		StartCoroutine_Auto(DoSwitchWeapon());
	}

	/// <summary>
	/// Plays the message sound, enters the switch state and holsters the current weapon. After one
	/// second it toggles between rifle and bow: a rifle becomes the bow and anything else becomes
	/// the rifle. It always ends in the aiming state, whatever state came before.
	/// </summary>
	public virtual  System.Collections.IEnumerator DoSwitchWeapon()
	{
		PlaySFXSound(m_MessageBoxSound);
		SetState(ZGGame.State_SwitchWeapon);
		m_Weapon.SetState(ZGWeapon.State_Holstered);
		yield return new UnityEngine.WaitForSeconds(1);
		ZGWeapon nextWeapon;
		if (m_Weapon == m_Rifle)
		{
			nextWeapon = m_Bow;
		}
		else
		{
			nextWeapon = m_Rifle;
		}
		SetWeapon(nextWeapon);
		UpdateWeaponIndicator();
		// Runs after SetWeapon, so the draw goes to whatever weapon SetWeapon left in m_Weapon.
		m_Weapon.SetState(ZGWeapon.State_Draw);
		SetState(ZGGame.State_Aiming);
	}
}
