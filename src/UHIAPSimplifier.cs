/*
 * Makes a UI button buy the named in-app item through PurchaseHandler on the IAP object. Each
 * frame it checks PlayerPrefs and PluginsInitialization and hides the button once the item is
 * owned.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent (typeof (Button))]
[AddComponentMenu("UHMobileNative/InApp/InApp Simplifier")]
public class UHIAPSimplifier: MonoBehaviour
{
	
	// change it to the name of store in your In-App setting (under Edit > Inspector)
	public string inAppItemName = "RemoveAds"; 

	void Start()
	{
		GetComponent<Button> ().onClick.AddListener(() => {
			
			Debug.Log(" UHD Trying to purchase " + inAppItemName);
			// The object named IAP is looked up on each click, so it must exist in the scene.
			GameObject.Find("IAP").GetComponent<PurchaseHandler>().Purchase(inAppItemName);
		});
	}

	// Update is called once per frame
	void Update () {
		if (!enabled)
			return;
		
		if (PlayerPrefs.GetInt("RemoveAds") == 1){
			PluginsInitialization.isRemoveAds = true;
		}

		if (inAppItemName == "RemoveAds" && PluginsInitialization.isRemoveAds){
			gameObject.SetActive(false);
		}

		if (inAppItemName == "UnlockVehicles" && PlayerPrefs.GetInt("UnlockVehicles") == 1){
			gameObject.SetActive(false);
		}

		// UnlockAll hides the button only when the UnlockVehicles pref is 1 and ads are also
		// removed.
		if (inAppItemName == "UnlockAll" && PlayerPrefs.GetInt("UnlockVehicles") == 1 && PluginsInitialization.isRemoveAds){
			gameObject.SetActive(false);
		}
	}
}
