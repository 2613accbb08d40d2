/*
 * Picks the nearest Enemy-tagged object on spawn and steers toward it each physics step at a fixed
 * speed. On hitting an Enemy or Finish object, it plays a detached explosion, removes the model
 * and destroys itself five seconds later.
 */
using UnityEngine;
using System.Collections;

public class HomingMissile : MonoBehaviour
{
    public Rigidbody homingMissile;
    public float fuseDelay;
    public GameObject missileMod;
    public ParticleSystem SmokePrefab;
    public AudioClip missileClip;
    public float missileVelocity = 100;
    public float turn = 20;
    public float missileRange = 100;

    public GameObject explosion;
    public Transform target;

    void Start()
    {
        Fire();
    }

    void FixedUpdate()
    {

        // With no target, target becomes the missile itself and destruction is scheduled for 10 s.
        // From the next step the else branch runs with target == transform, so the missile flies
        // straight until then.
        if (target == null || homingMissile == null)
        {
            target = this.gameObject.transform;

            var rot = Quaternion.LookRotation(transform.forward);

            if (homingMissile != null)
                homingMissile.MoveRotation(Quaternion.RotateTowards(transform.rotation, rot, turn));
            Destroy(this.gameObject, 10);
        }
        else
        {
           
            homingMissile.velocity = transform.forward * missileVelocity;

            var rot = Quaternion.LookRotation(target == transform ? transform.forward : target.position - transform.position);

            // RotateTowards limits each physics step to turn degrees; with turn 20 at 50 steps a
            // second, that is up to 1000 degrees a second.
            homingMissile.MoveRotation(Quaternion.RotateTowards(transform.rotation, rot, turn));
        }
            
    }

    public void Fire()
    {
        AudioSource.PlayClipAtPoint(missileClip, transform.position);

        // Distances are compared squared. Range 100 gives 10000, so an enemy 30 away (900) is
        // taken and any closer one replaces it. If none is in range, target keeps its previous
        // value.
        float distance = missileRange * missileRange;
        GameObject[] targets = GameObject.FindGameObjectsWithTag("Enemy");
        foreach(GameObject target in targets)
        {
            float curDistance = (target.transform.position - transform.position).sqrMagnitude;
            
            if(curDistance < distance)
            {
                distance = curDistance;
                this.target = target.transform;
            }
        }
    }

    public IEnumerator OnCollisionEnter(Collision theCollision)
    {
        // Unity runs this handler as a coroutine. Once the first hit has destroyed missileMod,
        // later collisions return at once.
        if (missileMod == null) yield break;

        if (theCollision.gameObject.tag == "Enemy")
        {
            SmokePrefab.emissionRate = 0;
            Destroy(missileMod.gameObject);
            // Detaching lets the explosion outlive the missile; the explosion is destroyed after 3
            // s and the missile after 5 s.
            explosion.transform.parent = null;
            explosion.SetActive(true);

            explosion.GetComponentInChildren<AudioSource>().enabled = true;
            explosion.GetComponentInChildren<AudioSource>().Play();
            Destroy(explosion, 3);

            yield return new WaitForSeconds(5);
            Destroy(this.gameObject);
        }
        else if(theCollision.gameObject.tag == "Finish")
        {
            SmokePrefab.emissionRate = 0;
            Destroy(missileMod.gameObject);
            explosion.transform.parent = null;
            explosion.SetActive(true);

            explosion.GetComponentInChildren<AudioSource>().enabled = true;
            explosion.GetComponentInChildren<AudioSource>().Play();
            Destroy(explosion, 3);

            yield return new WaitForSeconds(5);
            Destroy(this.gameObject);
        }
       
    }
}
