/*
 * Plays the intro animation scene. Awake registers one animation, listens for its end and scales
 * the object by the physical screen width. Update starts PlayIntro half a second in. PlayIntro
 * starts the audio with a delay of 22050 samples, waits half a second, then resets and plays the
 * animation. The animation's end event and the skip button each load AlvoTorIntro, while Escape
 * loads ChartboostOutro.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class CALSAVOIntroMain : DTFlashAnimator2
{
    public GameObject m_Button;
    private float m_fStartTime;

    public override void Awake()
    {
        base.Awake();

        // Duration 269 with nine tracks. In LoadData's format a bare number such as 99 or 229 is a
        // keyframe with only a time and no object fields.
        AddAnimation("anim", new Array(new object[] { 269, "0,calsavo_intro_12,0.899,-9.299,-0.9,9.3,0,1,1,100,100,1|51,calsavo_intro_12,0.899,-9.299,-0.9,9.3,0,1,1,100,100,1|98,calsavo_intro_12,0.899,-9.349,-0.9,9.3,0,1.32,1.32,100,100,1|99|229",
                                                                                                "0,calsavo_intro_8,0,0,7.2,7.6,0,0.539,0.539,100,100,1|98,calsavo_intro_8,0,0,7.2,7.6,0,0.539,0.539,100,100,1|99|229",
                                                                                                "99,calsavo_intro_1,0,0,-3.3,29.05,0,0.56,0.56,100,100,1|105,calsavo_intro_1,0,0,-250.4,17.65,0,1,1,100,100,1|211,calsavo_intro_1,0,0,-302.1,17.4,0,1.15,1.15,100,100,1|217,calsavo_intro_1,0,0,-339.4,17,0,1.231,1.231,100,100,1|226,calsavo_intro_1,0,0,-97.05,20.1,0,0.443,0.443,0,100,1|227",
                                                                                                "99,calsavo_intro_2,0,0,5.85,29.25,0,0.56,0.56,100,100,1|105,calsavo_intro_2,0,0,-0.15,18,0,1,1,100,100,1|211,calsavo_intro_2,0,0,-0.55,17.8,0,1.15,1.15,100,100,1|217,calsavo_intro_2,0,0,-0.75,17.45,0,1.231,1.231,100,100,1|226,calsavo_intro_2,0,0,2.5,20.25,0,0.443,0.443,0,100,1|227",
                                                                                                "99,calsavo_intro_3,0,0,16.351,29.4,0,0.56,0.56,100,100,1|105,calsavo_intro_3,0,0,255.9,18.3,0,1,1,100,100,1|211,calsavo_intro_3,0,0,303.15,18.15,0,1.15,1.15,100,100,1|217,calsavo_intro_3,0,0,344.2,17.85,0,1.231,1.231,100,100,1|226,calsavo_intro_3,0,0,108.65,20.35,0,0.443,0.443,0,100,1|227",
                                                                                                "99,calsavo_intro_4,0,0,-7.85,65.45,0,0.56,0.56,100,100,1|105,calsavo_intro_4,0,0,-14.65,127.15,0,1,1,100,100,1|211,calsavo_intro_4,0,0,-14.65,137.1,0,1,1,100,100,1|217,calsavo_intro_4,0,0,-15.85,163.1,0,1.07,1.07,100,100,1|226,calsavo_intro_4,0,0,-2.95,48.05,0,0.386,0.386,0,100,1|227",
                                                                                                "99,calsavo_intro_5,0,0,2.35,20.3,0,0.56,0.56,100,100,1|105,calsavo_intro_5,0,0,-14.4,-85.9,0,1,1,100,100,1|211,calsavo_intro_5,0,0,-14.4,-93.9,0,1,1,100,100,1|217,calsavo_intro_5,0,0,-15.15,-122.05,0,1.07,1.07,100,100,1|226,calsavo_intro_5,0,0,-2.65,-6.7,0,0.386,0.386,0,100,1|227",
                                                                                                "99,calsavo_intro_6,0,0,3.15,12.15,0,1.27,1.27,0,100,1|104,calsavo_intro_6,0,0,3.15,12.15,0,1,1,100,100,1|217,calsavo_intro_6,0,0,3.15,12.15,0,1.04,1.04,100,100,1|218,calsavo_intro_6,0,0,3.15,12.15,0,1.04,1.04,100,100,1|232,calsavo_intro_6,0,0,3.15,12.1,0,0.773,0.773,100,100,1|237,calsavo_intro_6,0,0,3.15,12.15,0,0.05,0.05,100,100,1|269,calsavo_intro_6,0,0,3.15,12.15,0,0.05,0.05,100,100,1",
                                                                                                "0,calsavo_intro_7,0,0,9.85,30.15,0,1,1,100,100,0|49,calsavo_intro_7,0,0,9.85,30.15,0,1,1,100,100,0|66,calsavo_intro_7,0,0,9.85,30.15,0,1,1,100,100,0|98,calsavo_intro_7,0,0,9.85,30.15,0,1,1,100,100,0|99,calsavo_intro_13,0,0,9.85,30.15,0,1,1,100,100,0|218,calsavo_intro_13,0,0,9.85,30.15,0,1,1,100,100,1|224,calsavo_intro_13,0,0,9.85,30.15,0,1,1,100,0,0|225,calsavo_intro_7,0,0,9.85,30.15,0,1,1,100,100,0" }));

        // OnEvent below depends on this registration to leave the scene once the animation
        // finishes.
        AddEventListener(DTFlashAnimator.Event_AnimEnded, this);

        var fScale = 1.0f;
        // Screen.dpi is 0 when the platform can't report it, and in that case the scale stays 1.
        if (Screen.dpi > 0)
            fScale = 1 + (3.1496062f / (Camera.main.pixelWidth / Screen.dpi) - 1) * 2f / 3f;
        transform.localScale = transform.localScale * fScale;
    }

    public override void OnEvent(DTEvent e)
    {
        if (e.GetName() == DTFlashAnimator.Event_AnimEnded)
            Application.LoadLevel("AlvoTorIntro");
    }

    public override void Update()
    {
        base.Update();

        // m_fStartTime only grows while it is under 0.5 and the >= 0.5 check passes on the frame
        // it crosses, so PlayIntro is started just once.
        if (m_fStartTime < 0.5f)
        {
            m_fStartTime += Time.deltaTime;
            if (m_fStartTime >= 0.5f)
            {
                StartCoroutine(PlayIntro());
            }
        }

		// Escape jumps to ChartboostOutro at any point, even during the animation.
		if ( Input.GetKeyDown (KeyCode.Escape) )
		{
			Application.LoadLevel("ChartboostOutro");
		}
	}

    public virtual IEnumerator PlayIntro()
    {
        // The audio is delayed by 22050 samples, and the coroutine separately waits 0.5 s before
        // the animation starts.
        audio.Play(22050);
        yield return new WaitForSeconds(0.5f);
        ResetAnimRecursively();
        PlayAnim("anim");
    }

    public virtual void OnSkip()
    {
        // Stops the audio and animation and hides the button, then goes to the same scene the
        // animation's end would load.
        audio.Stop();
        StopAnimRecursively();
        m_Button.SetActiveRecursively(false);
        Application.LoadLevel("AlvoTorIntro");
    }
}
