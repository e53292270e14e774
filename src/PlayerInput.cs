using UnityEngine;

[RequireComponent(typeof(Controller))]
public class PlayerInput : MonoBehaviour {

	private Controller control;
    public float mov_x;
    public bool start_jump;

	// Use this for initialization
	void Start () {
		control=GetComponent<Controller>();
        
	}
	
	// Update is called once per frame
	void Update () {
        // GetButtonDown is true only on the frame of the press, so each press requests one jump.
        mov_x=Input.GetAxis("Horizontal");
        start_jump=Input.GetButtonDown("Jump");
        control.joy_x=mov_x;
        control.start_jump=start_jump;
	}
}
