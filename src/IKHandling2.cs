using UnityEngine;

public class IKHandling2 : MonoBehaviour {

    private Animator anim;

    public Transform IKTarget;
    public float IKWeight = 1.0f;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();

    }

    /// <summary>
    /// Left-hand counterpart of IKHandling. It requires IK Pass on the layer and an assigned
    /// IKTarget.
    /// </summary>
    void OnAnimatorIK()
    {
        anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, IKWeight);
        anim.SetIKPosition(AvatarIKGoal.LeftHand, IKTarget.position);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
