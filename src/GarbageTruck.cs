/*
 * Runs a timed garbage pickup through the truck's Animator and a chain of Invoke calls. The can
 * hangs on the hooks, dropGarbage runs 7 s later, startFade 7 s after that, and returnToGame 1.3 s
 * into the fade. returnToGame restores the GamePlayManager's camera, canvas and player physics,
 * then completes the level or opens the next objective. Hitting an Enemy-tagged object takes three
 * seconds off the shared timer.
 */
using UnityEngine;

public class GarbageTruck : MonoBehaviour {


    public GamePlayManager gpm;

    public GameObject civilian;
    public GameObject trashCan;
    public GameObject hooks;
    public GameObject truckBody;
    public GameObject garbage;

    public GameObject nextDestination;

	// Use this for initialization
	void Start () {
    }

    public void hidetimeImg()
    {
    }

    public void OnCollisionEnter(Collision other)
    {
        Debug.Log("test");
        if (other.gameObject.tag == "Enemy")
        {
            gpm.time.timeLeft = gpm.time.timeLeft - 3f;
            Invoke("hidetimeImg", 1f);
        }
    }

    //go back to game and show player
    public void returnToGame(){

        // Puts the can back under the truck, undoing the move to the hooks in pickUpGarbage.
        trashCan.transform.parent = this.gameObject.transform;
        trashCan.SetActive(false);
        garbage.SetActive(false);
        gpm.mainCam.SetActive(true);
        gpm.mainCanvas.SetActive(true);
        gpm.player.GetComponent<Rigidbody>().isKinematic = false;

        // Level 1 completes on the first return. On level 4 and above, the first return only marks
        // the first objective and shows nextDestination, and a second return completes the level.
        // Levels 2 and 3 do neither here.
        if (GameConstants.activeLevel == 1) {
            Invoke("Complete",1.5f);

        }


        if (GameConstants.activeLevel >= 4)
       {
            if (GameConstants.firstObjectiveCleared)
            {
                Invoke("Complete", 1.5f);
            }
            else
            {
                nextDestination.SetActive(true);
                GameConstants.firstObjectiveCleared = true;
            }
          
        }
    }

    public void startFade()
    {
        gpm.fadeIn(1.5f);
        Invoke("returnToGame", 1.3f);
    }

    public void pickUpGarbage()
    {
        trashCan.transform.parent = hooks.transform;
        GetComponent<Animator>().SetBool("isPick", true);
        Invoke("dropGarbage",7f);
    }

    public void dropGarbage()
    {
        GetComponent<Animator>().SetBool("isDrop", true);
        Invoke("startFade",7f);
        
    }

    /// <summary>
    /// Reverses the civilian's route at once, starts it walking 0.5 s later and hides it after
    /// another 4.5 s.
    /// </summary>
    public void CivilianReturn()
    {
        civilian.GetComponent<Animator>().SetBool("isIdle", true);
        civilian.GetComponent<Animator>().SetBool("isWalking", true);
        civilian.GetComponent<MyWayPoint>().reverse = true;
       
        Invoke("CivilianReturn2", .5f);
    }

    public void CivilianReturn2()
    {
        civilian.GetComponent<MyWayPoint>().go = true;
        Invoke("CivilianReturn3", 4.5f);
        
    }

    public void CivilianReturn3()
    {
        civilian.SetActive(false);
    
    }

    public void Complete()
    {
        gpm.LevelComplete();
    }

    public void Fail()
    {
        gpm.GameOver();
    }

}
