/*
 * Logs the active scene's name when the component starts and, for some scenes, calls
 * ConsoliAds.Instance.ShowInterstitial. In safeHouse the interstitial is requested only while the
 * static SSShown flag is still false, then the flag is set. missionComplete and missionFailed
 * request one on every start, and the other named scenes only log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConsoliAdsPlugin : MonoBehaviour
{
	/// <summary>
	/// Static, so it stays set across scene loads; nothing here resets it, so safeHouse requests
	/// its interstitial only the first time.
	/// </summary>
	public static bool SSShown = false;
    void Start()
    {
		Debug.Log("--------------In Scene: "+SceneManager.GetActiveScene().name);
		if(SceneManager.GetActiveScene().name.Equals("mainMenu"))
		{	
			Debug.Log("Showing Adsss in: "+SceneManager.GetActiveScene().name);
		}

		if(SceneManager.GetActiveScene().name.Equals("characterSelection"))
		{	
			Debug.Log("Showing Adsss in: "+SceneManager.GetActiveScene().name);
		}

		if(SceneManager.GetActiveScene().name.Equals("safeHouse"))
		{
			
			Debug.Log("Showing Adsss in: "+SceneManager.GetActiveScene().name);
			if(!SSShown)
			{
				ConsoliAds.Instance.ShowInterstitial(0);
				SSShown = true;
			}
		}

		if(SceneManager.GetActiveScene().name.Equals("heistMap"))
		{	
			Debug.Log("Showing Adsss in: "+SceneManager.GetActiveScene().name);
		}

		if(SceneManager.GetActiveScene().name.Equals("missionComplete"))
		{
			Debug.Log("Showing Adsss in: "+SceneManager.GetActiveScene().name);
			ConsoliAds.Instance.ShowInterstitial(1);
		}

		if(SceneManager.GetActiveScene().name.Equals("missionFailed"))
		{	
			ConsoliAds.Instance.ShowInterstitial(1);
		}
    }
}
