/*
 * When the player enters a cooldown trigger, the door animation closes and a door camera turns on.
 * While the player stays inside, the gameplay manager's radial bar fills. Once it is full, the bar
 * hides and resets, the screen fades, and the door reopens about 3.2 seconds later. oneTimeCheck
 * stops the whole sequence from running again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoolDown : MonoBehaviour {

	public GamePlayManager gpm;
	public GameObject doorAnim;
	public GameObject doorCam;
	private bool updateCheck = false;
	private bool oneTimeCheck = false;
	private bool radialBarCheck = false;

	public void OnTriggerEnter(Collider other){
		Debug.Log ("DestinationPoint:OnTriggerEnter:other is: " + other.gameObject.tag + " this is: " + this.gameObject.tag);
		if (this.gameObject.tag == "cooldown" && other.gameObject.tag == "Player" && !oneTimeCheck) {
			doorAnim.GetComponent<Animator> ().SetBool ("closeDoor", true);
			doorCam.SetActive (true);
		}
	}

	public void OnTriggerStay(Collider other){
		if (this.gameObject.tag == "cooldown" && other.gameObject.tag == "Player" && !oneTimeCheck) {

			if(!radialBarCheck)
				gpm.radialProgressBar.SetActive(true);

			if (!radialBarCheck) {
				// The bar fills at 0.1 per second, so staying about ten seconds reaches 1.
				gpm.loadingBar.gameObject.GetComponent<Image> ().fillAmount += Time.deltaTime * .1f;
			}

			// The fill is reset to 0 so that the shared bar starts empty the next time it is used.
			if (gpm.loadingBar.gameObject.GetComponent<Image> ().fillAmount >= 1 && !oneTimeCheck) {
				radialBarCheck = true;
				gpm.radialProgressBar.SetActive(false);
				gpm.loadingBar.gameObject.GetComponent<Image> ().fillAmount = 0;
				gpm.fadeIn(1.5f);
				// startCoolDown waits a further 2 seconds, so the door opens 1.2 plus 2 seconds
				// after the bar fills.
				Invoke ("startCoolDown", 1.2f);
				oneTimeCheck = true;
			}
		}
	}

	public void startCoolDown(){
		Invoke ("openDoor", 2);
	}

	public void openDoor(){
		doorAnim.GetComponent<Animator> ().SetBool ("closeDoor", false);
		doorCam.SetActive (false);
	}
}
