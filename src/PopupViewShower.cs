/*
 * Treats a stored newline-separated string as a queue of web links. The coroutine waits two
 * seconds, downloads the first link, shows it in a web view and saves the rest back;
 * parsePopupList appends new text to the stored queue.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Prime31;

[System.Serializable]
public class PopupViewShower : MonoBehaviour
{

    public virtual void Awake()
    {
    }

    private IEnumerator showPopup()
    {

        yield return new WaitForSeconds(2);

        string popupList = Configuration.popupLinksList();
        // Split always returns at least one element, so an empty list gives one empty entry:
        // nothing is shown and an empty string is stored back. For "a\nb\nc", a is shown and
        // "b\nc" is saved.
        string[] links = popupList.Split(new[]{'\n'});

        if (links.Length > 0)
        {
            string url = links[0];
            if (url.Length > 0)
            {
                WWW www = new WWW(url);
                yield return www;
                EtceteraAndroid.showCustomWebView(url, true, false);
            }

            string[] remainingLinks = new string[links.Length - 1];
            System.Array.Copy(links, 1, remainingLinks, 0, links.Length - 1);
            string newList = string.Join("\n", remainingLinks);
            Configuration.popupLinksList(newList);
        }
    }

    public virtual void checkForNewPopups()
    {
    }

    void parsePopupList(string popupList)
    {
        // The new text is appended with no separator added, so unless one of the strings supplies
        // a newline, the new text joins the last stored link.
        popupList = Configuration.popupLinksList() + popupList;
        Configuration.popupLinksList(popupList);
    }

    public virtual void Main()
    {
        
    }

}
