/*
 * Player top: each time it is enabled it caches its components and hands its transform to the drag
 * handler. It then drives forward at a fixed 15 units per second while AutoMove is on, and freezes
 * once the match state leaves None.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RB_Player : RB_Collision {
    private Camera m_Camera;
    public PlayerEvent p_event;
    public Transform BallObject;

    private float X;
    private const float startAngle = 360f;
    // Use this for initialization
    void OnEnable () {
        // Runs on each activation, so a top switched on by PlayerSelector re-links itself to the
        // camera and the drag handler.
        m_Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        m_Transform = transform;
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Audio = GetComponent<AudioSource>();
        p_event.Player_t = m_Transform;
    }
	
	// Update is called once per frame
	void Update () {
        BallObject.Rotate(new Vector3(0f, 1500 * Time.deltaTime, 0f));
        if(RB_AIManager.Instance.CurrentState != GameState.None) {
            AutoMove = false;
            // Making the body kinematic stops physics from moving it after the match ends.
            m_Rigidbody.isKinematic = true;
        }
    }

    float AngleBetweenTwoPoints(Vector3 a, Vector3 b) {
        // Angle of a minus b in the XY plane, in degrees from -180 to 180; e.g. (0,1) and (0,0)
        // give 90.
        return Mathf.Atan2(a.y - b.y, a.x - b.x) * 180 / Mathf.PI;
    }

    void RotatePlayer() {
    }

    void FixedUpdate() {
        if(AutoMove) {
            m_Rigidbody.velocity = transform.forward * 15f;
        }
    }
}
