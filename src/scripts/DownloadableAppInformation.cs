/*
 * Serializable container mapped to the downloadable_content XML root element. It groups
 * interstitial and offerwall information.
 */
using UnityEngine;
using System.Xml.Serialization;
[System.Serializable]
[XmlRoot("downloadable_content")]
public class DownloadableAppInformation
{
	public InterstitialInformation interstitialInformation;
	public OfferwallInformation offerwallInformation;
	
}
