/*
 * Sets the interstitial ad display conditions from the player's A/B test cohort, as reported by
 * the ads SDK. Three named cohorts each get their own three values. Any other cohort deletes a
 * stored first-launch key and uses the same values as the first cohort.
 */
using UnityEngine;

namespace Misc
{
    public class AdsFrequencyAbTest : MonoBehaviour
    {
        private void Start()
        {
            string cohort = VoodooSauce.GetPlayerCohort();
            // Cohort names are matched exactly, including case.
            if (cohort == "Ads 2 60/30/2")
            {
                Debug.Log("User is in cohort : " + cohort + " -> setting corresponding ads display conditions ...");
                VoodooSauce.SetInterstitialAdsDisplayConditions(60, 30, 2);
            }
            else if (cohort == "Ads 2 60/30/3")
            {
                Debug.Log("User is in cohort : " + cohort + " -> setting corresponding ads display conditions ...");
                VoodooSauce.SetInterstitialAdsDisplayConditions(60, 30, 3);                
            }
            else if (cohort == "Ads 2 120/30/2")
            {
                Debug.Log("User is in cohort : " + cohort + " -> setting corresponding ads display conditions ...");
                VoodooSauce.SetInterstitialAdsDisplayConditions(120, 30, 2);                
            }
            else
            {
                Debug.Log("User is not in an Ads Frequency A/B Test, faking previous system ...");
                PlayerPrefs.DeleteKey("VoodooSauce.Interstitial.FirstAppLaunch");
                VoodooSauce.SetInterstitialAdsDisplayConditions(60, 30, 2);                                
            }
        }
    }
}
