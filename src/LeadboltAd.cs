using UnityEngine;
using System;

[Serializable]
public class LeadboltAd : MonoBehaviour
{
    
		public void Start ()
		{
		
		}
    
    
		public void Update ()
		{
		
		}


		public void onModuleFailedEvent ()
		{
				loadDisplayAd ();
		}

		public static void loadDisplayAd ()
		{
				AdController.initAdWithSectionId ("YOUR_SECTION_ID", AdController.TYPE_DISPLAY);

				// Download/queue an ad to the cache
				AdController.loadAdToCache ();

				// Show queued ad, automatically downloads
				AdController.loadAd ();
		}
}
