/*
 * Counts delayTime down in Update and explodes once. It spawns the effect, which is destroyed
 * after 2 s, pushes each Rigidbody within blastRadius away from the grenade, then destroys itself.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {


    public GameObject explosionEffect;
    public float delayTime = 3f;
    public float blastRadius = 5f;
    public float blastForce = 700f;

    private float countdown;
    private bool hasExploded = false;

	// Use this for initialization
	void Start () {
        countdown = delayTime;
	}
	
	// Update is called once per frame
	void Update () {
        countdown -= Time.deltaTime;
        if(countdown <= 0 && !hasExploded)
        {
            explode();
            hasExploded = true;
        }
	}

    public void explode()
    {
        //EXPLODE
      
        Destroy(Instantiate(explosionEffect, transform.position, transform.rotation),2f);
        Collider[] colliders = Physics.OverlapSphere(transform.position, blastRadius);
        
        foreach(Collider nearbyObject in colliders)
        {
            Rigidbody rb = nearbyObject.GetComponent<Rigidbody>();
            if(rb != null)
            {
                rb.isKinematic = false;
                rb.AddExplosionForce(blastForce, transform.position , blastRadius);

                // Enemy-tagged bodies are set back to kinematic right after the force call; other
                // bodies stay non-kinematic.
                if(nearbyObject.gameObject.tag == "Enemy")
                {
                    rb.isKinematic = true;
                }
            }
        }


        

        //destroy
        Destroy(gameObject);

    }
}
