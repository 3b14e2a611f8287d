/*
 * Downloads an XML document from the configured URL and hands its interstitial and offerwall parts
 * to their controllers. Init must run before StartLoadInformationFromWeb, which runs the download
 * as a coroutine on the one stored instance. callType only labels the warnings.
 */
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class LoadFromWebController : MonoBehaviour
{
    public enum CallType
    {
        DownloadableContent
    }

    private static LoadFromWebController instance;

    // The address of the downloadable content (XML of DownloadableAppInformation): a file:// or http(s):// URL.
    [SerializeField]
    private string downloadableContentUrl;

    public void Init()
    {
        instance = this;
    }

    public static void StartLoadInformationFromWeb(CallType callType)
    {
        instance.StartCoroutine(instance.LoadInformationFromWeb(callType));
    }

    private IEnumerator LoadInformationFromWeb(CallType callType)
    {
        WWW www = new WWW(downloadableContentUrl);
        // Yielding the WWW resumes the coroutine once the request has finished, whether it
        // succeeded or not.
        yield return www;

        DownloadableAppInformation information = null;
        if (string.IsNullOrEmpty(www.error))
        {
            try
            {
                // A document that won't deserialize makes XmlSerializer throw
                // InvalidOperationException; the error is logged and information stays null.
                information = new XmlSerializer(typeof(DownloadableAppInformation)).Deserialize(new StringReader(www.text)) as DownloadableAppInformation;
            }
            catch (System.InvalidOperationException e)
            {
                DebugTORDALOR.LogWarning(callType + ": " + e.Message);
            }
        }
        else
        {
            DebugTORDALOR.LogWarning(callType + " could not be loaded: " + www.error);
        }

        // A failed load leaves the values of the save game in place.
        if (information == null)
            yield break;

        // Each part is applied only when the XML carried it, so one part can be updated without
        // the other.
        if (information.interstitialInformation != null)
            InterstitialController.SetDownloadedInterstitialValues(information.interstitialInformation);

        if (information.offerwallInformation != null)
            VirtualCurrencyController.SetDownloadedOfferwallValues(information.offerwallInformation);
    }
}
