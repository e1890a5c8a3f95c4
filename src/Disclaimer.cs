/*
 * Runs the disclaimer screen. DoDisclaimer fades the text in over 1 s, holds it, fades it out,
 * shows the loading label, hides both skip buttons and loads Intro. The skip handlers clear the
 * text and go to Intro or to Game after the same 0.2 s pause. Escape loads ChartboostOutro.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Disclaimer : DTMonoBehaviour
{
	public SpriteText m_Text;
	public GameObject m_SkipDisclaimerButton;
	public GameObject m_SkipIntroButton;
	public GameObject m_LoadingLabel;

	public virtual void Start()
	{
		m_LoadingLabel.active = false;
		
		StartCoroutine ( DoDisclaimer() );
	}
	
	public virtual IEnumerator DoDisclaimer()
	{

			// Alpha is set to 0 first, so the fade-in starts from invisible.
			var color = m_Text.renderer.material.color;
			color.a = 0;
			m_Text.renderer.material.color = color;
		
			iTween.FadeTo ( m_Text.gameObject, iTween.Hash ( "alpha", 1, "time", 1f, "easetype", iTween.EaseType.linear ) );
			// The 4 s wait covers the 1 s fade-in and about 3 s fully visible, and the later 2 s
			// wait covers the 1 s fade-out.
			yield return new WaitForSeconds(4);

			iTween.FadeTo ( m_Text.gameObject, iTween.Hash ( "alpha", 0, "time", 1f, "easetype", iTween.EaseType.linear ) );
			yield return new WaitForSeconds(2);
	
			m_LoadingLabel.active = true;
			
			m_SkipDisclaimerButton.SetActiveRecursively( false );
			m_SkipIntroButton.SetActiveRecursively( false );
	
			// The shown label and hidden buttons stay on screen for this 0.2 s before the level
			// load is requested.
			yield return new WaitForSeconds(0.2f);
			
			Application.LoadLevel ( "Intro" );
	}
	
	public virtual void Update()
	{
		if ( Input.GetKeyDown (KeyCode.Escape) )
		{
			Application.LoadLevel("ChartboostOutro");
		}
	}
	
	public virtual void OnSkipDisclaimer()
	{
		StartCoroutine( DoSkipDisclaimer() );
	}
	
	public virtual void OnSkipIntro()
	{
		StartCoroutine ( DoSkipIntro() );
	}

	public virtual IEnumerator DoSkipDisclaimer()
	{
			m_LoadingLabel.active = true;

			var color = m_Text.renderer.material.color;
			color.a = 0;
			m_Text.renderer.material.color = color;

			m_SkipDisclaimerButton.SetActiveRecursively( false );
			m_SkipIntroButton.SetActiveRecursively( false );
			yield return new WaitForSeconds(0.2f);
		
			Application.LoadLevel ( "Intro" );
	}

	public virtual IEnumerator DoSkipIntro()
		{
			m_LoadingLabel.active = true;

			var color = m_Text.renderer.material.color;
			color.a = 0;
			m_Text.renderer.material.color = color;

			m_SkipDisclaimerButton.SetActiveRecursively( false );
			m_SkipIntroButton.SetActiveRecursively( false );
			yield return new WaitForSeconds(0.2f);
		
			Application.LoadLevel ( "Game" );
		}
}
