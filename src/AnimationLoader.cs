/*
 * Each frame while updateCheck is true, reads the vertical input axis to set the goat's legacy
 * Animation clip, its parent rigidbody and the vehicle controller's top speed. Attack, howl and
 * run clear updateCheck so that Update cannot override their clips. Attack and howl hand control
 * back later by invoking restore, and idle calls it at once. The attack and howl flags are only
 * set here and are cleared by notAttacking and notHowl. levelcomplete forwards to the gameplay
 * manager.
 */
using UnityEngine;

public class AnimationLoader : MonoBehaviour {

	public GameObject goat;
	public bool isAttacking;
	public bool ishowling;
	public bool updateCheck = true;

	public GameObject runbutton;

	public GamePlayManager gpm;

	void Start () {
		
	}
	
	void Update () {

		if (updateCheck) {
						// An axis value from 0.1 to 1 walks forward and caps speed at 50.
						// Reversing needs -0.01 or less, so a value such as 0.05 matches neither
						// branch and goes to idle.
						if (CnControls.CnInputManager.GetAxis (RCC_Settings.instance.verticalInput) >= 0.1f && CnControls.CnInputManager.GetAxis (RCC_Settings.instance.verticalInput) <= 1f) {
								goat.GetComponent<Animation> () ["Horse_Walk"].speed = 1f;
								goat.GetComponent<Animation> ().Play ("Horse_Walk");
								goat.GetComponentInParent<Rigidbody> ().isKinematic = false;
								goat.GetComponentInParent<RCC_CarControllerV3> ().maxspeed = 50.0f;
								runbutton.SetActive (true);
						} else if (CnControls.CnInputManager.GetAxis (RCC_Settings.instance.verticalInput) <= -0.01f && CnControls.CnInputManager.GetAxis (RCC_Settings.instance.verticalInput) >= -1f) {
								// A speed of -1 plays the walk clip backwards. This branch leaves
								// maxspeed and the run button unchanged.
								goat.GetComponent<Animation> () ["Horse_Walk"].speed = -1f;
								goat.GetComponent<Animation> ().Play ("Horse_Walk");
								goat.GetComponentInParent<Rigidbody> ().isKinematic = false;
						} else {
								// Idle makes the rigidbody kinematic, which stops physics from
								// moving it, and hides the run button.
								goat.GetComponent<Animation> ().Play ("Horse_Idle");
								goat.GetComponentInParent<Rigidbody> ().isKinematic = true;
								runbutton.SetActive (false);
						}
				}
	}

	public void levelcomplete(){
		gpm.LevelComplete();
	}

	public void attacking(){
		isAttacking = true;
		updateCheck = false;
		goat.GetComponent<Animation> ().Play ("ramAttack");

		Invoke ("restore",.75f);
	}

	public void notAttacking(){
		isAttacking = false;
	}

	public void run(){
		updateCheck = false;
		goat.GetComponent<Animation> () ["Horse_Run"].speed = 1.5f;
		goat.GetComponent<Animation> ().Play ("Horse_Run");
		goat.GetComponentInParent<RCC_CarControllerV3> ().maxspeed = 80.0f;
	}

	public void idle(){
		goat.GetComponent<Animation> ().Play ("Horse_Idle");
		restore ();
	}

	public void Howl(){
		ishowling = true;
		updateCheck = false;
		goat.GetComponent<Animation>().Play("howl");

		Invoke ("restore", 2.75f);
	}

	public void notHowl(){
		ishowling = false;
	}

	public void restore(){
		updateCheck = true;
	}

}
