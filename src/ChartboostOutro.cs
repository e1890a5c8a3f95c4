/*
 * Works like ChartboostIntro at exit. It requests an interstitial and shows it once cached. It
 * quits the application when the ad finishes, fails to load, or 3 seconds pass.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChartboostOutro : MonoBehaviour
{	
	public virtual void Start ()
	{
		print ("request");
		ChartBoostAndroid.cacheInterstitial ( null );
		StartCoroutine(StartTimeout());
	}
	
	public virtual IEnumerator StartTimeout ()
	{
	   yield return new WaitForSeconds(3);
       print ("TIME OUT!");
		// The timeout quits whatever state the ad is in. In the Unity editor Application.Quit is
		// ignored, so the scene stays open there.
		Application.Quit();
	}
	
	public virtual void Update ()
	{
		if ( ChartBoostAndroid.hasCachedInterstitial(null) )
           ChartBoostAndroid.showInterstitial(null);
	}
	
	public virtual void OnEnable()
	{
		// Like the intro, the handlers are paired with the removals in OnDisable, so the static
		// events don't reach a disabled object.
		ChartBoostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent += didFailToLoadInterstitialEvent;			
	}

    public virtual void OnDisable()
	{
		ChartBoostAndroidManager.didFinishInterstitialEvent -= didFinishInterstitialEvent;
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent -= didFailToLoadInterstitialEvent;			
	}
	
	public virtual void didFinishInterstitialEvent( string location )
    {
        Application.Quit();
    }

    public virtual void didFailToLoadInterstitialEvent()
    {
        print( "failed" );
		Application.Quit();
    }
	
	public virtual void didFailToLoadInterstitialEventIOS(string error)
	{
		print ("failed");
		Application.Quit();
	}	
}
