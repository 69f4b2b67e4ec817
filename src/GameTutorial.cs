/*
 * This steps through the Instruction objects on MsgPanel. The first is shown at Start, the second
 * 3 seconds later, and each following one after 5 more seconds. Tuts starts itself again for each
 * step. `next` is the index of the next instruction to show. When the list is exhausted, the last
 * instruction and the panel are hidden; with a single instruction, that happens after 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class GameTutorial : MonoBehaviour {

	[Header("Instructions")]
	public GameObject[] Instruction;
	[Header("Main Instruction Panel")]
	public GameObject MsgPanel;
	bool nextMsg;
	int next;

	void Start()
	{
		MsgPanel.SetActive (true);
		Instruction [0].SetActive (true);
		nextMsg = true;
		next++;
		StartCoroutine (Tuts());
	}

	IEnumerator Tuts()
	{
		if (next == 1) {
			yield return new WaitForSeconds (3);
		}
		if (next < Instruction.Length) {
			MsgPanel.SetActive (true);

			Instruction [next - 1].SetActive (false);
			Instruction [next].SetActive (true);
			next++;
			yield return new WaitForSeconds (5);
			StartCoroutine (Tuts ());
		} else {
			Instruction [next - 1].SetActive (false);
			MsgPanel.SetActive (false);
			StopAllCoroutines ();
		}

	}



}
