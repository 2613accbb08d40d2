using UnityEngine;

public class IKHandling : MonoBehaviour {


    private Animator anim;

    public Transform IKTarget;
    public float IKWeight = 1.0f;

	// Use this for initialization
	void Start () {

        anim = GetComponent<Animator>();
	
	}

    /// <summary>
    /// Unity calls this only when IK Pass is enabled on the animator layer. IKTarget must be
    /// assigned. Only the position is driven, blended by a weight from 0 to 1.
    /// </summary>
    void OnAnimatorIK()
    {
        anim.SetIKPositionWeight(AvatarIKGoal.RightHand, IKWeight);
        anim.SetIKPosition(AvatarIKGoal.RightHand, IKTarget.position);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
