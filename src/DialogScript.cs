/*
 * Shows a mission objective by writing its text, then making the box visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogScript : MonoBehaviour {

	public GameObject objectiveBox;
	public Text objectiveText;

	public void showObjectiveBox(string text){
		objectiveText.text = text;
		objectiveBox.SetActive (true);
	}
}
