using UnityEngine;

public class PipeCollision : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Touching a "Pipe" trigger loses the level through the same "Loose" path as the timer.
    /// </summary>
    public void OnTriggerEnter(Collider triggeredObject)
    {
        if (triggeredObject.CompareTag("Pipe"))
        {
            GameManager.Instance.GameStatus = "Loose";
            GameManager.Instance.LevelCheck();

        }
    }
}
