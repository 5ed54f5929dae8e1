/*
 * Builds the share popup: Awake localizes the title and registers the close and mail buttons as
 * tap targets on the given camera, plus the SMS button if the device can compose SMS. Mail and SMS
 * open the platform composers with a localized message carrying the store link chosen by
 * AMAZON_BUILD. Closing or destroying the popup removes the registrations.
 */
using UnityEngine;
using Prime31;
using UnityScript.Lang;

[System.Serializable]
public class SharePopupScript : MonoBehaviour
{
    public UnityEngine.Camera cam;
    public UnityEngine.GameObject closeButton;
    public UnityEngine.GameObject mailButton;
    public UnityEngine.GameObject smsButton;
    public UnityEngine.TextMesh titleText;

    public virtual void Awake()
    {
        titleText.font = FontLocalizer.getFont(FontType.Special);
        titleText.gameObject.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
        titleText.text = Localizer.getString("shareTitle");
        InteractionUtils.addObject(closeButton, "closePopup", gameObject, cam);
        InteractionUtils.addObject(mailButton, "onMail", gameObject, cam);

        if (EtceteraAndroid.isSMSComposerAvailable())
            InteractionUtils.addObject(smsButton, "onSms", gameObject, cam);
        else
        {
            // Without SMS, the SMS button is hidden and the mail button moves to world x 0.0245,
            // keeping its y and z.
            smsButton.SetActive(false);
            float x = 0.0245f;
            mailButton.transform.position = new Vector3(x, mailButton.transform.position.y, mailButton.transform.position.z);
        }
    }

    private void onMail()
    {
        mailButton.audio.Play();
        // The recipient is left empty, and the store link is passed with the localized body key,
        // so only that link differs between builds.
        if (Configuration.AMAZON_BUILD)
            EtceteraAndroid.showEmailComposer(string.Empty, Localizer.getString("share_emailSubject"), Localizer.getString("share_emailBody", new Array(new[]{Configuration.AMAZON_LINK})), false);
        else
            EtceteraAndroid.showEmailComposer(string.Empty, Localizer.getString("share_emailSubject"), Localizer.getString("share_emailBody", new Array(new[]{Configuration.GOOGLE_LINK})), false);
    }

    private void onSms()
    {
        smsButton.audio.Play();
        if (Configuration.AMAZON_BUILD)
            EtceteraAndroid.showSMSComposer(Localizer.getString("share_smsBody", new Array(new[]{Configuration.AMAZON_LINK})));
        else
            EtceteraAndroid.showSMSComposer(Localizer.getString("share_smsBody", new Array(new[]{Configuration.GOOGLE_LINK})));

    }

    void closePopup()
    {
        InteractionUtils.removeObject(closeButton);
        // Destroying the object also runs OnDestroy, which removes all three buttons, including
        // the close button again.
        Destroy(gameObject);
    }

    public virtual void OnDestroy()
    {
        InteractionUtils.removeObject(closeButton);
        InteractionUtils.removeObject(mailButton);
        // The SMS button is removed even on devices where it was never registered.
        InteractionUtils.removeObject(smsButton);
    }

    public virtual void Main()
    {
        
    }

}
