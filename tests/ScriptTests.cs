/*
 * Builds single game objects, assets and static tables directly, steps the engine by frames or
 * seconds, and checks positions, rotations, instances, table contents and delivered events. Each
 * test that needs a scene calls Play.Start first, so no objects carry over from an earlier test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;

public class ScriptTests
{
	[Fact]
	public void BloodFliesFallsSpinsAndDiesWithItsLifetime()
	{
		Play.Start(null);
		var go = new GameObject("Blood");
		var blood = go.AddComponent<Blood>();
		// Equal bounds fix the random rising speed at 2, so the height after a known run can be
		// checked exactly.
		blood.m_fMinRandomY = blood.m_fMaxRandomY = 2;
		blood.m_fGravity = 10;
		blood.m_fRandomRot = 90;
		// The object has run 0.02 + 0.18 + 0.3 = 0.5 by the Contains check, just under 0.51, so it
		// has to survive that check and be gone one frame later.
		blood.m_fLifeTime = 0.51f;
		Engine.Frame();
		var fAngle = go.transform.localRotation.eulerAngles.z;
		Engine.Run(0.18f);
		// Ten frames of a rising speed of 2 that gravity takes 0.2 from each frame.
		Assert.Equal(0.02f * (20 - 0.2f * 55), go.transform.localPosition.y, 3);
		Assert.Equal(0, go.transform.localPosition.x);
		Assert.NotEqual(fAngle, go.transform.localRotation.eulerAngles.z);
		Engine.Run(0.3f);
		Assert.Contains(go, Engine.Objects);
		Engine.Frame();
		Assert.DoesNotContain(go, Engine.Objects);
	}

	[Fact]
	public void BillboardTurnsAboutTheVerticalOnlyToFaceTheMainCamera()
	{
		Play.Start(null);
		// The camera sits 5 units above the object's height, but the expected rotation has a zero
		// pitch, so only the 90 degree yaw toward the camera may be applied.
		Scenes.MainCamera().transform.position = new Vector3(10, 5, 0);
		var go = new GameObject("Billboard");
		go.AddComponent<Billboard>();
		Engine.Frame();
		Assert.Equal(new Vector3(0, 90, 0).ToString(), go.transform.rotation.eulerAngles.ToString());
	}

	[Fact]
	public void TheNewestBasicGameIsTheInstanceAndSurvivesALevelLoad()
	{
		Play.Start(null);
		new GameObject("First").AddComponent<BasicGame>();
		// Two instances exist, and the later one has to be the one the static getter returns.
		var game = new GameObject("Second").AddComponent<BasicGame>();
		Assert.Same(game, BasicGame.GetInstance());
		// A frame has to pass after the level load before the object can be checked as kept.
		Application.LoadLevel("Intro");
		Engine.Frame();
		Assert.Contains(game.gameObject, Engine.Objects);
		Assert.True(BasicGame.GetInstance().IsSoundOn());
	}

	[Fact]
	public void AchievementInitFillsEverySlot()
	{
		ZGAchievement.Init();
		for (var i = 0; i < ZGAchievement.Max; i++)
		{
			// Every slot up to Max is checked, so an index left unfilled by Init fails here.
			Assert.False(string.IsNullOrEmpty((string)ZGAchievement.m_Hints[i]));
			Assert.Equal(50, ZGAchievement.m_Rewards[i]);
			Assert.Equal("", ZGAchievement.m_NGMedals[i]);
			Assert.Equal("", ZGAchievement.m_KongStats[i]);
		}
		Assert.Equal("Do 25 headshots from 300m or more.", ZGAchievement.m_Hints[ZGAchievement.HeadShotsFar1]);
	}
}

public class FlashAnimationTests
{
	class Listener : DTMonoBehaviour
	{
		/// <summary>
		/// Each delivered event is stored as its name and the sender's object name, so the tests
		/// can check the order of events and where they came from.
		/// </summary>
		public List<string> m_Names = new List<string>();

		public override void OnEvent(DTEvent e)
		{
			m_Names.Add(e.GetName() + " from " + e.GetSender().name);
		}
	}

	[Fact]
	public void LoadDataReadsFieldsEventsAndTimeOnlyKeysAndRenamesPrefixes()
	{
		var anim = (DTFlashAnimation)ScriptableObject.CreateInstance("DTFlashAnimation");
		// Key frames are split by "|", and their fields by commas: time, object name, x, y,
		// rotation, scale x, scale y, alpha, then any event names. The lone "5" is a key with only
		// a time.
		anim.LoadData(new Array(10, "0,zzz_a,1,2,3,4,5,6|5|7,z_b,1,2,3,4,5,6,EvA,EvB", "2,c,0,0,0,1,1,1"));
		Assert.Equal(10, anim.m_fDuration);
		Assert.Equal(2, anim.m_Tracks.length);
		var keys = ((DTFlashAnimationTrack)anim.m_Tracks[0]).m_KeyFrames.Cast<DTFlashAnimationKeyFrame>().ToArray();
		Assert.Equal(new[] { "zombie_a", null, "zombie_b" }, keys.Select(k => k.m_szObjectName));
		Assert.Equal(new[] { 0, 5, 7f }, keys.Select(k => k.m_fTime));
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6f }, new[] { keys[0].m_fPosX, keys[0].m_fPosY, keys[0].m_fRot, keys[0].m_fScaleX, keys[0].m_fScaleY, keys[0].m_fAlpha });
		Assert.Null(keys[0].m_Events);
		// A time-only key gets no name and a zero position.
		Assert.Equal(0, keys[1].m_fPosX);
		Assert.Equal(new object[] { "EvA", "EvB" }, keys[2].m_Events.Cast<object>());

		// A second load replaces the tracks and duration rather than adding to them.
		anim.LoadData(new Array(3, "1,d,0,0,0,1,1,1"));
		Assert.Equal(3, anim.m_fDuration);
		Assert.Single(anim.m_Tracks);
		Assert.Equal("d", ((DTFlashAnimationKeyFrame)((DTFlashAnimationTrack)anim.m_Tracks[0]).m_KeyFrames[0]).m_szObjectName);
	}

	[Fact]
	public void PlayAppliesKeysAndTheirEventsAndTheEndReachesItsListener()
	{
		Play.Start(null);
		var go = new GameObject("Animator");
		var part = Scenes.Make("part", go.transform).transform;
		var animator = go.AddComponent<DTFlashAnimator>();
		var listener = go.AddComponent<Listener>();
		animator.AddAnimation("anim", new Array(12, "0,part,1,2,0,1,1,1|6,part,5,6,0,2,3,1,Hit"));
		animator.AddEventListener("Hit", listener);
		animator.AddEventListener(DTFlashAnimator.Event_AnimEnded, listener);
		animator.PlayAnim("anim");
		Engine.Run(0.2f);
		// After 0.2 the x is still exactly 1 rather than part way to 5, so a key sets its values
		// outright until the next key is reached.
		Assert.Equal(1, part.localPosition.x);
		Engine.Run(0.1f);
		Assert.Equal(new Vector3(5, 6, 0).ToString(), part.localPosition.ToString());
		Assert.Equal(new Vector3(2, 3, 1).ToString(), part.localScale.ToString());
		Assert.Equal(new[] { "Hit from Animator" }, listener.m_Names);
		Engine.Run(0.3f);
		// The end event arrives only after the full duration has played, and after the key event.
		Assert.Equal(new[] { "Hit from Animator", "AnimEnded from Animator" }, listener.m_Names);
	}
}
