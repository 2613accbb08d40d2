/*
 * Lowers player health clamped at 0, shows it on the health slider, and flags level failure at 0.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

	public GamePlayManager gpm;
	public int health = 100;

	public void TakeDamage(int amount){
		health -= amount;
		if (health < 0)
			health = 0;

		gpm.health.value = health / 100f;
		if (health == 0) {
			GameConstants.isLevelFail = true;
		}
	}
}
