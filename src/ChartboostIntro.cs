/*
 * Shows a Chartboost interstitial before the intro. Start initializes the SDK with one of three ID
 * and signature pairs, asks for an ad to be cached and starts a 3-second timeout. Update shows the
 * ad once one is cached. A finished ad, a failed load or the timeout each load the CALSAVOIntro
 * scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChartboostIntro : MonoBehaviour
{	
	public bool IsQuatanexVersion;
	public bool IsSuperZombieHunterVersion;
	public string appID;
	public string appSignature;
	public string appIDQuatanex;
	public string appSignatureQuatanex;
	public string appIDSuperZombieHunter;
	public string appSignatureSuperZombieHunter;
	public string appIDIOS;
	public string appSignatureIOS;
	
	public virtual void Start ()
	{
		// The app ID and signature pair is picked by flag. The Quatanex flag wins if both flags
		// are set.
		if ( IsQuatanexVersion )
			ChartBoostAndroid.init( appIDQuatanex, appSignatureQuatanex );
		else if ( IsSuperZombieHunterVersion )
			ChartBoostAndroid.init( appIDSuperZombieHunter, appSignatureSuperZombieHunter );
		else
			ChartBoostAndroid.init( appID, appSignature );
		
		ChartBoostAndroid.cacheInterstitial ( null );
		StartCoroutine(StartTimeout());
	}
	
	public virtual IEnumerator StartTimeout ()
	{
	   yield return new WaitForSeconds(3);
       print ("TIME OUT!");
		Application.LoadLevel("CALSAVOIntro");
	}
	
	public virtual void Update ()
	{
		// This is polled every frame rather than waiting for a load callback.
		if ( ChartBoostAndroid.hasCachedInterstitial(null) )
           ChartBoostAndroid.showInterstitial(null);
	}
	
	public virtual void OnEnable()
	{
		// The handlers are added in OnEnable and removed in OnDisable, so the static manager
		// events stop calling this object once it is disabled or destroyed.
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
        Application.LoadLevel("CALSAVOIntro");
    }

    public virtual void didFailToLoadInterstitialEvent()
    {
        print( "failed" );
		Application.LoadLevel("CALSAVOIntro");
    }
	
	public virtual void didFailToLoadInterstitialEventIOS(string error)
	{
		print ("failed: " + error);
		Application.LoadLevel("CALSAVOIntro");
	}
}
