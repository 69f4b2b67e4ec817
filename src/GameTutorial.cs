using UnityEngine;
using System.Collections;

/// <summary>
/// Steps through Instruction once. Element 0 stays 3 seconds, each later one 5 seconds, then the
/// panel closes. The array must not be empty.
/// </summary>
public class GameTutorial : MonoBehaviour {

	[Header("Instructions")]
	public GameObject[] Instruction;
	[Header("Main Instruction Panel")]
	public GameObject MsgPanel;
	bool nextMsg;
	int x;

	void Start()
	{
		MsgPanel.SetActive (true);
		Instruction [0].SetActive (true);
		nextMsg = true;
		x++;
		StartCoroutine (Tuts());
	}

	IEnumerator Tuts()
	{
		if (x == 1) {
			yield return new WaitForSeconds (3);
		}
		if (x < Instruction.Length) {
			MsgPanel.SetActive (true);

			Instruction [x - 1].SetActive (false);
			Instruction [x].SetActive (true);
			x++;
			yield return new WaitForSeconds (5);
			StartCoroutine (Tuts ());
		} else {
			Instruction [x - 1].SetActive (false);
			MsgPanel.SetActive (false);
			StopAllCoroutines ();
		}

	}



}
