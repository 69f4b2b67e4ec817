/*
 * This sets up a gameplay level from GameManager.Instance.CurrentLevel, which is 1-based and
 * indexes Levels as Current-1. It picks the vehicles for that level, places them at the spawn
 * points, activates the level object, publishes objectives and controls to GameManager, and pauses
 * time behind the instruction panel until HideInstruction runs. In time-based levels, GameTimer
 * counts LevelTime down once a second and marks the level "Loose" at zero. OnLevelCheck plays the
 * result sound, then OnLevelStatus shows the result panel after 2 seconds, unlocks the next level
 * and freezes time. The remaining public methods serve buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LevelManager : MonoBehaviour {
    [Header("Main Player", order = 1)]
    public GameObject[] Players;
    GameObject ActivePlayerMain;
    GameObject ActivePlayerSecondary;


    [Header("Game Dialogues")]
    public Game_Dialogues Game_Elements;
    [Header("SFX Objects")]
    public SFX_Objects SFX_Elements;
    [Header("Game Levels")]
    public Level_Data[] Levels;

    //Excavating controls 
    [Header("Excavating Controls")]
    public GameObject excavatingControls;

    //Driving controls
    [Header("Driving Controls")]
    public GameObject drivingControls;
  
    int Current;
    bool isTimerEnabled;

    public float LevelTime;

	public GameObject mainCamera;
	public Toggle camToggle;

	[Range(1, 10)]
	[Header("Debug Values")]
    public int StartLevel = 1;
	  

    void Start()
    {
        MopubMediation.Instance.DestroyBanner();
        GameManager.Instance.GameStatus = null;
        Current = GameManager.Instance.CurrentLevel;
        if (Levels[Current - 1].isTimeBased)
        {
            isTimerEnabled = true;
            Game_Elements.Timer.SetActive(true);
        }
        else
        {
            isTimerEnabled = false;
            Game_Elements.Timer.SetActive(false);
		}
		// CheckPlayerToActive must run first because it sets ActivePlayerMain. It only does so for
		// levels 1 through 10; any other level leaves it null for SpawnPrimaryPlayer. For levels
		// 2, 3, 5 and 6 it also spawns the secondary player.
		CheckPlayerToActive();
		SpawnPrimaryPlayer ();      
        ActivateLevel();
        ShowInstruction();
        GameManager.Instance.mainPlayer = ActivePlayerMain;
        if (ActivePlayerSecondary != null)
        {
            GameManager.Instance.secPlayer = ActivePlayerSecondary;

        }
        
        GameManager.Instance.excavatingControls = excavatingControls;
        GameManager.Instance.drivingControls = drivingControls;

        if (isTimerEnabled)
        {
            InvokeRepeating("GameTimer", 0f, 1f);
        }
        


    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so the dialog is re-activated each of
        // those frames.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            Game_Elements.GameExit.SetActive(true);
        }
    }

	void CheckPlayerToActive()
	{
		switch (GameManager.Instance.CurrentLevel) {
		case 1:
			ActivePlayerMain = Players[0];
            excavatingControls.SetActive(true);
			break;
		case 2: case 5: case 6:
			ActivePlayerMain = Players [0];
                excavatingControls.SetActive(true);
                ActivePlayerSecondary = Players[2];
			SpawnSecondaryPlayer();
			break;
		case 3:
			ActivePlayerMain = Players [1];
                excavatingControls.SetActive(true);
                ActivePlayerSecondary = Players[2];
                SpawnSecondaryPlayer ();
			break;
		case 4:
			ActivePlayerMain = Players [1];
                excavatingControls.SetActive(true);
                break;
		case 7: case 8:
			ActivePlayerMain = Players [0];
                excavatingControls.SetActive(true);
                break;
		case 9:
			ActivePlayerMain = Players [3];
			break;
		case 10:
			ActivePlayerMain = Players [4];
			break;
		default:
			break;
		}
	}
	void SpawnPrimaryPlayer()
	{
		
		ActivePlayerMain.SetActive (true);
		ActivePlayerMain.transform.position = Levels[Current - 1].PrimarySpawnPoint.position;
        ActivePlayerMain.transform.rotation = Levels[Current - 1].PrimarySpawnPoint.rotation;
        // This needs GameManager.Instance.miniMap assigned and a MainCamera-tagged object with
        // RCCCarCamera. The "Player" tag set below is what CamChange later searches for.
        GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCarCamera> ().playerCar = ActivePlayerMain.transform;
        GameManager.Instance.miniMap.m_Target = ActivePlayerMain;
        ActivePlayerMain.tag = "Player";


	}
	void SpawnSecondaryPlayer()
	{
	
		ActivePlayerSecondary.SetActive (true);
		ActivePlayerSecondary.transform.position = Levels[Current - 1].SecondarySpawnPoint.position;
        ActivePlayerSecondary.transform.rotation = Levels[Current - 1].SecondarySpawnPoint.rotation;

        StartCoroutine(MakeSecondaryKinematic());
    }
    IEnumerator MakeSecondaryKinematic()
    {
        // WaitForSeconds runs on scaled time, and ShowInstruction sets timeScale to 0. The
        // secondary vehicle keeps physics until one second after HideInstruction, then becomes
        // kinematic and stays where it is.
        yield return new WaitForSeconds(1f);
        ActivePlayerSecondary.GetComponent<Rigidbody>().isKinematic = true;
        StopCoroutine(MakeSecondaryKinematic());
    }
    void ActivateLevel()
    {
        Levels[Current-1].LevelObject.SetActive (true);
		GameManager.Instance.Objectives = Levels [Current - 1].Objective;
        LevelTime = Levels[Current - 1].LevelTime;
    }
	public void ShowInstruction()
	{
        // Audio and time stay frozen until HideInstruction restores both.
        AudioListener.pause = true;
		Game_Elements.InstructionText.text = Levels [Current - 1].Instruction;
		Game_Elements.Instruction_Panel.SetActive (true);
		Time.timeScale = 0;
	}
    public void HideInstruction()
    {
        AudioListener.pause = false;
        Time.timeScale = 1;
        Game_Elements.Instruction_Panel.SetActive(false);

    }

    void GameTimer()
    {
        // Counting stops once the level is lost or every objective is done. From 75 the count goes
        // to 74 and shows "01:14". From 1 it reaches 0, takes the loss branch below, and stops
        // there because the status is then "Loose".
        if (LevelTime >= 0 && GameManager.Instance.GameStatus != "Loose" && GameManager.Instance.Objectives > 0)
        {
            LevelTime--;
        }

        int minutes = (int)LevelTime / 60;
        int seconds = (int)LevelTime % 60;
        Game_Elements.Timer_txt.text = string.Format("{0:00}:{1:00}", minutes, seconds);

        // Between 15 and 1 inclusive, the text turns red and the countdown sound object is
        // activated.
        if (LevelTime <= 15 && LevelTime > 0)
        {
            Game_Elements.Timer_txt.color = Color.red;

            // Play countdown sound.
            SFX_Elements.CoundDownSFX.SetActive(true);
        }
        else if(LevelTime == 0 && GameManager.Instance.GameStatus != "Loose" && GameManager.Instance.Objectives > 0)
        {
            GameManager.Instance.GameStatus = "Loose";
            SFX_Elements.CoundDownSFX.SetActive(false);
            GameManager.Instance.LevelCheck();
        }
    }

	public void OnLevelCheck()
	{

        // Finishing every objective takes precedence over a loss. If neither holds, nothing
        // happens.
        if (GameManager.Instance.Objectives == 0)
		{
        	SFX_Elements.Background_SFX.SetActive(false);
			SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelCompleteSFX);
            StartCoroutine(OnLevelStatus());
		}
		else if(GameManager.Instance.GameStatus == "Loose")
		{
			SFX_Elements.Background_SFX.SetActive(false);
			SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelFailedSFX);
            StartCoroutine(OnLevelStatus());
        }
        
    }

    IEnumerator OnLevelStatus()
    {
        yield return new WaitForSeconds(2.0f);
        // This stops GameTimer so the clock can't change after the result.
        CancelInvoke();
        SFX_Elements.CoundDownSFX.SetActive(false);
        // As in OnLevelCheck, a finished level counts as won even if it was also marked lost.
        if (GameManager.Instance.Objectives != 0)
        {
            Game_Elements.LevelFailed.SetActive(true);
        }
        else
        {
            UpdateLevel();
            // On the last level, the final-completion panel replaces the normal one.
            if (Current == Levels.Length)
            {
                Game_Elements.FinalComplete.SetActive(true);
            }
            else
            {
                Game_Elements.LevelComplete.SetActive(true);
            }
           
        }
        Time.timeScale = 0;
        ShowAds();
        MopubMediation.Instance.ShowGamePlayInterstitial();


    }
    void UpdateLevel()
    {
        // The next level unlocks only when the level just won is the highest unlocked one and not
        // the last. With Level 3, Current 3 and 10 levels, Level becomes 4; replaying level 2
        // changes nothing.
        if (Current == Preferences.Instance.Level && Current < Levels.Length)
        {
            Preferences.Instance.Level += 1;
        }
    }
    void ShowAds()
    {
        if (Preferences.Instance.RemoveAds == 0)
        {
        }
    }

    public void PauseGame()
    {
        ShowAds();
        MopubMediation.Instance.ShowLevelSelectionInterstitial();
        Time.timeScale = 0;
        AudioListener.pause = true;
	}
	public void ResumeGame()
	{

		Time.timeScale = 1f;
        AudioListener.pause = false;
    }
	public void RetryLevel()
	{
		Game_Elements.LoadingScreen.SetActive (true);
		// This reloads the current scene by build index. NextLevel and MainMenu load fixed build
		// indices 3 and 2.
		Application.LoadLevel (Application.loadedLevel);
	}
	public void NextLevel()
	{
		
        if (Current != Levels.Length)
        {
            GameManager.Instance.CurrentLevel += 1;

            Game_Elements.LoadingScreen.SetActive(true);

            Application.LoadLevel(3);
        }
	}
	public void MainMenu()
	{
		Game_Elements.LoadingScreen.SetActive (true);
		Application.LoadLevel (2);
	}


	public void CamChange()
	{
		// Checked, the orbit camera is enabled and aimed at the "Player"-tagged vehicle.
		// Unchecked, the car-follow camera is enabled and given that vehicle again.
		if (camToggle.isOn) {
			mainCamera.GetComponent<RCCCarCamera> ().enabled = false;
			mainCamera.GetComponent<RCCCameraOrbit> ().enabled = true;

			mainCamera.GetComponent<RCCCameraOrbit> ().target = GameObject.FindGameObjectWithTag ("Player").transform;
		} else {

			mainCamera.GetComponent<RCCCarCamera> ().enabled = true;
			mainCamera.GetComponent<RCCCameraOrbit> ().enabled = false;

			mainCamera.GetComponent<RCCCarCamera> ().playerCar = GameObject.FindGameObjectWithTag ("Player").transform;
		}
	}

}
