/*
 * Share popup that sends a localized message containing a store link, chosen by
 * Configuration.AMAZON_BUILD, through the email or SMS composer. The popup closes by destroying
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

[System.Serializable]
public class SharePrefab : MonoBehaviour
{
	public Text ShareLabel;
	public AudioSource ButtonAudio;

	// Use this for initialization
	public void Start ()
	{
		ShareLabel.text = Localizer.getString ("shareTitle");
	}
	
	public void onMail ()
	{
		ButtonAudio.Play();

		if(Configuration.AMAZON_BUILD)
			EtceteraAndroid.showEmailComposer (string.Empty, Localizer.getString ("share_emailSubject"), Localizer.getString ("share_emailBody", new string[] { Configuration.AMAZON_LINK }), false);
		else
			EtceteraAndroid.showEmailComposer (string.Empty, Localizer.getString ("share_emailSubject"), Localizer.getString ("share_emailBody", new string[] { Configuration.GOOGLE_LINK }), false);
	}
	
	public void onSms ()
	{
		ButtonAudio.Play();

		if(Configuration.AMAZON_BUILD)
			EtceteraAndroid.showSMSComposer (Localizer.getString ("share_smsBody", new string[] { Configuration.AMAZON_LINK }));
		else
			EtceteraAndroid.showSMSComposer (Localizer.getString ("share_smsBody", new string[] { Configuration.GOOGLE_LINK }));

	}
	
	public void closePopup ()
	{
		Destroy (gameObject);
		// Clears the main menu's flag so that it no longer counts a popup as open.
		MainMenuButtonScript.Instance.isPopupActive = false;
	}
}
