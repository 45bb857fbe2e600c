/*
 * Compares the running app version with a store version given by the caller, and shows an update
 * panel when the store one is newer. The panel's yes handler opens the download link that
 * CheckVersion stored, and its no handler just hides the panel. CheckVersion must therefore run
 * before the yes handler so the link it opens is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;

public class CheckVersionCode : MonoBehaviour 
{
	public static CheckVersionCode instance;
	public string AppVersions;

	private string downloadURL;

	public GameObject askUpdatePanel;

	void Awake ()
	{
		MakeInstance();
		AppVersions = Application.version ;		
	}

	void MakeInstance()
	{
		// Only the first instance is kept in the static field; later ones are left out of it but
		// not destroyed.
		if (instance==null)
		{
			instance = this;
		}
	}

	public void CheckVersion (string _AppStoreVersions , string _downloadURL)
	{		
		downloadURL = _downloadURL;
		Debug.Log("Internet connection");
		Debug.Log("Application.version " + Application.version);		

		bool checkApp = CheckCompare2Version(Application.version , _AppStoreVersions);
			
		if(checkApp)
		{
			Debug.Log("Update Available");
			askUpdatePanel.SetActive(true);
		}			

	}

	IEnumerator checkInternetConnection(System.Action<bool> action){
		UnityWebRequest www = UnityWebRequest.Get("http://www.google.com");
		yield return www.Send();

		if(www.isNetworkError) {
			Debug.Log(www.error);
			action(false);
		}
		else {
			action(true);
		}
	}

	/// <summary>
	/// Compares dot-separated numeric parts left to right and returns true only when the store
	/// version is higher; a non-numeric part makes int.Parse throw. For example, "1.2.3" against
	/// "1.3" stops at the second part, where 2 &lt; 3, giving true. "1.2.9" against "1.2" reaches
	/// the unshared third part and breaks with false.
	/// </summary>
	private bool CheckCompare2Version (string appVersion , string appStoreVersion){

        bool check = false ;

        string [] appV = appVersion.Split('.');
        string [] appS = appStoreVersion.Split('.');

        // The loop runs over the longer array; parts beyond the shorter one are compared with zero
        // only when the store version is the longer.
        string[] longer = (appV.Length>appS.Length)?appV:appS;
        
        for(int i=0 ; i<longer.Length ; i++)
        {   

            if(CheckNumOfVersion(appV.Length , appS.Length , i))
            {
                if(int.Parse(appV[i]) <  int.Parse(appS[i]))
                {
                    check = true;
                    break;
                }
                else if(int.Parse(appV[i]) > int.Parse(appS[i]))
                {
                    check = false;
                    break;
                }
                else
                {
                    check = false;
                }
            }
            else
            {
                // When the shared parts are all equal and the store version has more parts, any
                // extra part above zero counts as an update, so "1.2" vs "1.2.0" does not.
                if(appV.Length < appS.Length)
                {                    
                    if(int.Parse(appS[i]) > 0)
                    {
                        check = true;
                        break;
                    }
                }
                else
                {
                    break;
                }
                
            }

            
        }

		return check;
    }   

    /// <summary>
    /// True when pos indexes into both arrays, so both parts exist to compare.
    /// </summary>
    bool CheckNumOfVersion(int a , int b , int pos)
    {
        bool check = false;

        if(pos<a && pos<b)
        {
            check = true;
        }
        else
        {
            check = false;
        }
        
        return check ;
    }


	public void AskUpdatePanel_ansYes()
	{
		Application.OpenURL(downloadURL);
		askUpdatePanel.SetActive(false);
	}

	public void AskUpdatePanel_ansNo()
	{
		askUpdatePanel.SetActive(false);
	}
}
