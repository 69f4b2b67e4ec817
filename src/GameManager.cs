using UnityEngine;

/// <summary>
/// State shared by the scenes' scripts. It is a plain object, not a component, so it lives across
/// scene loads. CurrentLevel is 1-based, as LevelSelect.PlayLevel sets it.
/// </summary>
public class GameManager
{
    public static GameManager Instance = new GameManager();

    [Header("Level State")]
    public int CurrentLevel = 1;
    public int Objectives;
    public int counter;
    public string GameStatus;
    public int SessionStatus;
    public bool dropPipe;
    public bool oneTimeCollison;

    [Header("Level Objects")]
    public GameObject parkingPoint;
    public GameObject mainPlayer;
    public GameObject secPlayer;
    public GameObject excavatingControls;
    public GameObject drivingControls;
    public bl_MiniMap miniMap;

    /// <summary>
    /// Hands on to the gameplay scene's LevelManager, which decides whether the level is won or lost.
    /// </summary>
    public void LevelCheck()
    {
        Object.FindObjectOfType<LevelManager>().OnLevelCheck();
    }
}
