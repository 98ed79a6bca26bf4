using UnityEngine;
using UnityEndScene = UnityEngine.SceneManagement.SceneManager;

public class ConsoliAdsPlugin : MonoBehaviour
{
	/// <summary>
	/// This is static, so it survives scene loads, and the safeHouse interstitial shows only once
	/// per app run.
	/// </summary>
	public static bool SSShown = false;
    void Start()
    {
		Debug.Log("--------------In Scene: "+UnityEndScene.GetActiveScene().name);
		if(UnityEndScene.GetActiveScene().name.Equals("mainMenu"))
		{	
			Debug.Log("Showing Adsss in: "+UnityEndScene.GetActiveScene().name);
		}

		if(UnityEndScene.GetActiveScene().name.Equals("characterSelection"))
		{	
			Debug.Log("Showing Adsss in: "+UnityEndScene.GetActiveScene().name);
		}

		if(UnityEndScene.GetActiveScene().name.Equals("safeHouse"))
		{
			
			Debug.Log("Showing Adsss in: "+UnityEndScene.GetActiveScene().name);
			if(!SSShown)
			{
				// The ConsoliAds placement index is 0 here and 1 for the mission result scenes.
				ConsoliAds.Instance.ShowInterstitial(0);
				SSShown = true;
			}
		}

		if(UnityEndScene.GetActiveScene().name.Equals("heistMap"))
		{	
			Debug.Log("Showing Adsss in: "+UnityEndScene.GetActiveScene().name);
		}

		// The result scenes show an interstitial every time they load. The other scenes only log.
		if(UnityEndScene.GetActiveScene().name.Equals("missionComplete"))
		{
			Debug.Log("Showing Adsss in: "+UnityEndScene.GetActiveScene().name);
			ConsoliAds.Instance.ShowInterstitial(1);
		}

		if(UnityEndScene.GetActiveScene().name.Equals("missionFailed"))
		{	
			ConsoliAds.Instance.ShowInterstitial(1);
		}
    }
}
