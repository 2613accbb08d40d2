/*
 * Moves its object toward the children of path in turn: forward, backward or at random.
 */
using UnityEngine;

public class MyWayPoint : MonoBehaviour {
    public GameObject[] waypoints;
    public GameObject path;
    public GamePlayManager gpm;
    public int num;
    public float minDistance;
    public float speed;
    public bool go=true;
    public bool rand=false;
    public bool reverse;

	// Use this for initialization
	void Start () {
        // Reverse starts at the last child; otherwise the walk starts at the first.
        if (reverse) {
            num=path.transform.childCount-1;
        } else {
            num=0;
        }
        
	}
	
	// Update is called once per frame
	void Update () {
        // Distance to the current target child is recomputed each frame; once within minDistance,
        // the index advances.
        float dist=Vector3.Distance(gameObject.transform.position,path.transform.GetChild(num).transform.position);
        if(go) {
            if (dist > minDistance) {
                Move();
            } else {
                if (rand==false) {
                    if (reverse) { 
                        if (num==0) {
                            num=path.transform.childCount-1;
                        } else {
                            num--;
                        }
                    } else {
                        // Forward travel stops after the last child: go turns off and num resets
                        // to 0. For example, 4 children are visited as 0, 1, 2, 3 and then the
                        // object stops, while reverse wraps around indefinitely.
                        if (num+1 == path.transform.childCount) {
                            go=false;
                            num=0;
                        } else {
                            num++;
                        }
                    }
                } else {
                    num=Random.Range(0,path.transform.childCount);
                }
            }
        }   
	}

    public void Move() {
        // Turns to face the target, then moves speed units per second along its forward direction.
        gameObject.transform.LookAt(path.transform.GetChild(num).transform.position);
        gameObject.transform.position += gameObject.transform.forward * speed * Time.deltaTime;
    }
}
