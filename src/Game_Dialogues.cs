/*
 * Groups the gameplay scene's panels: the timer and instruction panels with their texts, and the
 * exit, result and loading dialogs, which Scenes.GameScene builds hidden.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Game_Dialogues
{
    [Header("Timer")]
    public GameObject Timer;
    public Text Timer_txt;

    [Header("Instruction")]
    public GameObject Instruction_Panel;
    public Text InstructionText;

    [Header("Dialogues")]
    public GameObject GameExit;
    public GameObject LevelComplete;
    public GameObject FinalComplete;
    public GameObject LevelFailed;
    public GameObject LoadingScreen;
}
