/*
 * Takes damage on an enemy car; the hit that empties its health counts a kill and destroys it.
 */
using UnityEngine;

public class EnemyCar : MonoBehaviour {

	public int health = 100;

	public void Damage(int amount){
		if (health <= 0)
			return;

		health -= amount;
		if (health <= 0) {
			GameConstants.enemyDeadCount++;
			Destroy (gameObject);
		}
	}
}
