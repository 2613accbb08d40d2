using UnityEngine;

public class Timer : MonoBehaviour {

	public float timeLeft = 60f;

	// Update is called once per frame
	void Update () {
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			timeLeft = 0;
			GameConstants.isLevelFail = true;
		}
	}
}
