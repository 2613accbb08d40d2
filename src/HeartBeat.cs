using UnityEngine;

/// <summary>
/// Holds only a speed and a GamePlayManager reference; its Start and Update do nothing.
/// </summary>
public class HeartBeat : MonoBehaviour {

    public float speed = 2.0f;

    public GamePlayManager gpm;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
