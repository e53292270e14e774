using UnityEngine;

/// <summary>
/// In the editor, the object is placed at alfapos without advancing time.
/// </summary>
[ExecuteInEditMode]
public class Wander : MonoBehaviour {

	public float alfapos;
	public float dalfapersec=0.25f;
	public bool goandback;

	private float tlast0;
    private float period;
    private float tnext;

	private LinearMovePath path;


	void Start() {
		// Avoids dividing by zero below.
		if (dalfapersec==0) {
			dalfapersec=0.001f;
		}
		if (this.transform.parent!=null) {
			path=this.transform.parent.GetComponent<LinearMovePath>();

			// tlast0 is when the current cycle began, so the start matches alfapos. Example:
			// alfapos 0.5 and speed 0.25 at time 0 give tlast0 -2, period 8 and tnext 6.
			tlast0=Time.time-alfapos/dalfapersec;
			period = 2*Mathf.Abs(1/dalfapersec);
            if (tlast0>Time.time) {
                tlast0-=period;
            }
		    tnext=tlast0+period;
		}
	}
	// Update is called once per frame
	void Update () {
		if (path!=null) {
            if (Application.isPlaying) {
		    
                float tnow=Time.time;
                // Skips any whole periods missed since the last frame.
                while (tnow > tnext) { 
			        tlast0=tnext; 
			        tnext=tlast0+period;
                }
		        alfapos = (tnow-tlast0)*Mathf.Abs(dalfapersec);
                // alfapos runs 0..2 per period. goandback mirrors it back along the path,
                // otherwise it wraps and repeats the path.
                if (alfapos>1) {
                    if (goandback) {
                        alfapos=2-alfapos;
                    } else {
                        alfapos=alfapos-1;
                    }
				} 
            }
		    this.transform.position=path.GetPos(alfapos);
		}

	}
}
