using UnityEngine;

public class Bullet : MonoBehaviour
{
	//we have a class for vector3 and its space so the editor shows them side by side
	[System.Serializable]
	public class Vector3andSpace
	{
		public Vector3 value;
		public Space space = Space.Self;
	}

	//this makes a nice compact display in the editor
	public Vector3andSpace moveUnitsPerSecond;
	public Vector3andSpace rotateDegreesPerSecond;
	//if this is enabled the object will keep moving
	//regardless of the timescale e.g. if its slomo
	//this will make slomo effects stand out a lot more
	//and can also add really cool effects!
	public bool ignoreTimescale;
	private float m_LastRealTime;
	public GameObject explosion;
	// Use this for initialization
	void Start ()
	{
		m_LastRealTime = Time.realtimeSinceStartup;
	}

    public void OnTriggerEnter(Collider other)
    {
        // Plain tags are the player's projectiles and only hit "Enemy". Tags ending in 1 only hit
        // "Player". Any other contact leaves the projectile flying.
        if ((gameObject.tag == "bullet") && (other.gameObject.tag=="Enemy"))
        {
            other.gameObject.GetComponent<EnemyCar>().Damage(5);
            Destroy(gameObject);
        }
        if ((gameObject.tag == "missile") && (other.gameObject.tag == "Enemy"))
        {
            other.gameObject.GetComponent<EnemyCar>().Damage(34);
            // Detach the explosion first so destroying the projectile doesn't destroy it too; it
            // removes itself after 3 seconds.
            explosion.transform.parent = null;
            explosion.SetActive(true);
            Destroy(explosion, 3f);
            Destroy(gameObject);
        }
        if ((gameObject.tag == "bullet1") && (other.gameObject.tag == "Player"))
        {
            other.gameObject.GetComponent<PlayerHealth>().TakeDamage(1);
            Destroy(gameObject);
        }
        if ((gameObject.tag == "missile1") && (other.gameObject.tag == "Player"))
        {
            other.gameObject.GetComponent<PlayerHealth>().TakeDamage(20);
            explosion.transform.parent = null;
            explosion.SetActive(true);
            Destroy(explosion, 3f);
            Destroy(gameObject);
        }
    }
    void Update()
	{
		float movementForThisFrame = Time.deltaTime;

		if (ignoreTimescale)
		{
			// Unscaled seconds since the last frame, or since Start on the first frame. At
			// timescale 0.25, a 0.016 s frame gives 0.016 here but 0.004 from deltaTime.
			movementForThisFrame = (Time.realtimeSinceStartup - m_LastRealTime);
			m_LastRealTime = Time.realtimeSinceStartup;
		}
		//apply the movement
		transform.Translate(
			moveUnitsPerSecond.value * movementForThisFrame,
			moveUnitsPerSecond.space);

		//apply the rotation
		transform.Rotate(
			rotateDegreesPerSecond.value * movementForThisFrame,
			rotateDegreesPerSecond.space);
	}
}
