/*
 * Sets the animator's goUp flag when a Player enters a pole-tagged trigger. From Start, goBack and
 * goBackAgain invoke each other every time seconds, so the goBack flag flips on and off forever.
 */
using UnityEngine;

public class AnimationSet : MonoBehaviour {

	public Animator animator;
	public float time = 4f;
	// Use this for initialization
	void Start () {
		Invoke ("goBack", time);
	}

	public void OnTriggerEnter(Collider other){
		Debug.Log ("Obstacles:OnTriggerEnter: other is: " + other.gameObject.name);
		if (this.gameObject.tag == "pole" && other.gameObject.tag == "Player") {
			animator.SetBool ("goUp", true);
		}
	}

	public void goBack(){
		animator.SetBool ("goBack", true);
		Invoke ("goBackAgain", time);
	}

	public void goBackAgain(){
		animator.SetBool ("goBack", false);
		Invoke ("goBack", time);
	}

}
