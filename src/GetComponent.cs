using UnityEngine;

public class GetComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// SpawnPrimaryPlayer reads this field, so it must be set before LevelManager.Start runs.
		// Start throws if no object is tagged "MiniMap".
		GameManager.Instance.miniMap = GameObject.FindGameObjectWithTag ("MiniMap").GetComponent<bl_MiniMap> ();
	}

    // Update is called once per frame 
	void Update () {
		
	}
}
