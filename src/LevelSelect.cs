/*
 * This is the level-select screen. It disables buttons beyond the unlocked level, shows the
 * buttons five per page, stores the chosen level in GameManager, and loads the gameplay scene
 * (build index 4) asynchronously while FillBar shows progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class LevelSelect : MonoBehaviour {



	public GameObject Load_Screen;

	public GameObject nextButton;
	public GameObject backButton;

	public bool Locked;

	[Header("Level Buttons")]
	public List<Button> LevelButtons = new List<Button>();


	AsyncOperation async;

	public Slider FillBar;

	void Start ()
	{
		FillBar.value = 0.0f;
		LevelStatus ();
		backButton.SetActive (false);
		nextButton.SetActive(true);
        MopubMediation.Instance.ShowLevelSelectionInterstitial();
        if (Preferences.Instance.RemoveAds == 0)
        {
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(1);
        }

        if (async != null)
        {
            FillBar.value = async.progress;
            // AsyncOperation.progress holds at 0.9 while the scene waits to activate, so the bar
            // is snapped to full from that point.
            if (async.progress >= 0.9f)
            {
                FillBar.value = 1;
            }
        }
    }

	void LevelStatus()
	{
		for (int i = 0; i < LevelButtons.Count; i++) {
			// Preferences.Level counts unlocked levels and button i is level i+1, so with Level 3,
			// buttons 0–2 stay usable. When Locked is false, no button is disabled.
			if (i >= Preferences.Instance.Level && Locked) {
				LevelButtons [i].interactable = false;
			} 
		}
	}
	public void PlayLevel(int level)
	{
		// This must happen before StartLevel, since LevelManager reads CurrentLevel when the
		// gameplay scene starts.
		GameManager.Instance.CurrentLevel = level;
	}
    public void StartLevel()
    {
        GameManager.Instance.SessionStatus = 1;
        Load_Screen.SetActive(true);
        StartCoroutine(LevelStart());

    }


    IEnumerator LevelStart()
    {
        async = Application.LoadLevelAsync(4);
        Load_Screen.SetActive(true);
        yield return async;

    }

    public void BackBtn()
    {
        Application.LoadLevel(2);

    }

    public void GameQuit()
    {
        Application.Quit();
    }
    /// <summary>
    /// Page two shows buttons from index 5 on; ShowBack restores the first five.
    /// </summary>
    public void ShowNext() {
        nextButton.SetActive(false);
        backButton.SetActive(true);
        for (int i = 0; i < LevelButtons.Count; i++)
        {
            if (i < 5)
            {
                LevelButtons[i].gameObject.SetActive(false);
            }
            else
            {
                LevelButtons[i].gameObject.SetActive(true);
            }
        }
    }

    public void ShowBack()
    {
        backButton.SetActive(false);
        nextButton.SetActive(true);
        for (int i = 0; i < LevelButtons.Count; i++)
        {
            if (i < 5)
            {
                LevelButtons[i].gameObject.SetActive(true);
            }
            else
            {
                LevelButtons[i].gameObject.SetActive(false);
            }
        }
    }

}
