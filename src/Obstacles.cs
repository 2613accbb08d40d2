/*
 * Reacts to the player entering an obstacle or finish trigger. An obstacle freezes the car,
 * flashes its material and fails the level after 3 seconds. A finish object freezes the car, hides
 * the main canvas and completes the level after 3 seconds.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour {
    public GamePlayManager gpm;
    public Material materialToRender;
    private Material objectMaterial;
    public bool isAnimator;

    // Use this for initialization
    void Start () {
        // The original material is kept here so the flashing can swap back to it.
        objectMaterial=gameObject.GetComponent<MeshRenderer>().material;
    }
	
	public void OnTriggerEnter(Collider other) {
        Debug.Log("Obstacles:OnTriggerEnter: other is: "+other.gameObject.name);
        if (gameObject.tag=="obstacle" && other.tag=="Player") {
            Debug.Log("player triggered "+isAnimator);
            // A kinematic Rigidbody is no longer moved by physics, so the car stops where it hit.
            other.gameObject.GetComponentInParent<Rigidbody>().isKinematic=true;
            changeMaterial();
            if (isAnimator == true) {
                print("stop");
                // Setting the Animator speed to 0 freezes the obstacle's animation.
                gameObject.GetComponentInParent<Animator>().speed = 0;
            }
            Invoke("LevelFail", 3f);
        }
        if (gameObject.tag=="End" && other.tag=="Player") {
            Debug.Log("player triggered");
            other.gameObject.GetComponentInParent<Rigidbody>().isKinematic=true;
            gpm.mainCanvas.SetActive(false);
            Invoke("Complete", 3f);
        }
        
    }

    public void changeMaterial() {
        gameObject.GetComponent<MeshRenderer>().material=materialToRender;
        // changeMaterial and changeMaterial2 schedule each other, so the material keeps
        // alternating every 0.5 seconds.
        Invoke("changeMaterial2",0.5f);
    }

    public void changeMaterial2() {
        gameObject.GetComponent<MeshRenderer>().material=objectMaterial;
        Invoke("changeMaterial",0.5f);
    }

    public void LevelFail() {
        gpm.mainCanvas.SetActive(true);
        gpm.GameOver();
    }

    public void Complete() {
        gpm.mainCanvas.SetActive(true);
        gpm.LevelComplete();
    }
}
