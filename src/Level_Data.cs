using UnityEngine;

/// <summary>
/// One level as LevelManager sets it up: where the players spawn, the object it turns on, its
/// objective count and, when timed, its time in seconds.
/// </summary>
[System.Serializable]
public class Level_Data
{
    [Header("Spawn Points")]
    public Transform PrimarySpawnPoint;
    public Transform SecondarySpawnPoint;

    [Header("Level")]
    public GameObject LevelObject;
    public int Objective;
    public string Instruction;

    [Header("Timer")]
    public bool isTimeBased;
    public float LevelTime;
}
