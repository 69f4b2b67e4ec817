/*
 * On entering the main menu, this restores normal time scale and unpauses audio, either of which
 * gameplay may have left stopped. It sets a 60 fps target and shows ads. It decides whether to
 * show the rate-us panel from Preferences.RateUs, a counter raised on every visit, and the isRate
 * flag.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	[Header("UI Panels")]
	public GameObject RateUs;
	public GameObject ExitDialog;

	void Start()
	{
        Application.targetFrameRate = 60;
        Time.timeScale = 1;
        AudioListener.pause = false;
        MopubMediation.Instance.ShowBanner();
        MopubMediation.Instance.ShowMainMenuInterstitial();
		// On the first visit (counter 0) the panel stays hidden. With isRate 1, set by rating or
		// sending feedback, it shows only on every seventh visit (counts 7, 14, …). Otherwise it
		// shows on every visit.
		if (Preferences.Instance.RateUs == 0) {
			RateUs.SetActive (false);
		} 
        
        else if(Preferences.Instance.isRate == 1)
		{
			if(Preferences.Instance.RateUs % 7 == 0)
			{
				RateUs.SetActive (true);
			}
			else
			{
				RateUs.SetActive (false);
			}
		}
		else
		{
			RateUs.SetActive (true);
		}
		if (Preferences.Instance.RemoveAds == 0) 
		{
		}

		Preferences.Instance.RateUs += 1;
		
	}


    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            ExitDialog.SetActive(true);

        }
    }


	public void PlayBtn()
	{
		Application.LoadLevel (3);
	}

	public void Exit()
	{
		Application.Quit ();
	}

	public void MoreFunBtn()
	{
	}



	public void SendMail()
	{
		Preferences.Instance.isRate = 1;

		string subject = MyEscapeURL ("Feeback");
		string body = MyEscapeURL ("");
	}
	string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}


	public void RateUsBtn()
	{
		Preferences.Instance.isRate = 1;

		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.road.builder.excavator");
	}
	public void RateLater()
	{
		Preferences.Instance.isRate = 0;
	}

	public void RemoveAdsUp()
	{
	}

	public void RestorePurchases()
	{
		
	}


}
