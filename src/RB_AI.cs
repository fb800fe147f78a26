/*
 * Drives a computer-controlled top. Every 2 s it clears all Occupied marks, picks a new speed
 * between minSpeed and maxSpeed and, at even odds, either chases the nearest unclaimed registered
 * top or heads for a random spawn point. Update steers toward the target and FixedUpdate pushes
 * the body forward at CurrentSpeed, both only while AutoMove is on and the match state is None.
 * AutoMove starts off and is switched on by the manager after the countdown, or by collision
 * recovery.
 */
using UnityEngine;

public class RB_AI : RB_Collision {

    private float closestDist;
    public Transform Target;
    public Transform BallObject;
    public float minSpeed = 12f;
    public float maxSpeed = 15f;
    public float CurrentSpeed;
    private bool RandomTarget;
    // Use this for initialization
    void Start () {
        m_Transform = transform;
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Audio = GetComponent<AudioSource>();
        // Registering here lets other AIs pick this top as a target and counts it in the
        // balls-left display.
        RB_AIManager.Instance.AddToAI(this);
        AutoMove = false;
        Occupied = false;
        InvokeRepeating("SwitchTarget", 0f, 2f);
        isAI = true;
        SwitchSpeed();
    }
	
	// Update is called once per frame
	void Update () {
        BallObject.Rotate(new Vector3(0f, 1500 * Time.deltaTime, 0f));
        if (AutoMove && RB_AIManager.Instance.CurrentState == GameState.None)
        {
            if (RandomTarget) {
                if (Target != null) {
                    // On reaching within 1.2 units of a spawn point, it switches to chasing the
                    // nearest top.
                    if (Vector3.Distance(m_Transform.position, Target.position) <= 1.2f) {
                        RandomTarget = false;
                        GetNearestTarget(m_Transform);
                    }
                }
            }
            if (Target != null) {
                Vector3 dir = Target.transform.position - m_Transform.position;
                var targetRotation = Quaternion.LookRotation(dir);
                
                // Turns only part of the way each frame, so changes of direction are smoothed
                // rather than instant.
                m_Transform.rotation = Quaternion.Slerp(m_Transform.rotation, targetRotation, 8f * Time.deltaTime);
            }

            if (Target == null) {
                // A destroyed or missing target falls back to a random spawn point.
                GetRandomSpawn();
            }
        }
        else
        {
            if(RB_AIManager.Instance.CurrentState != GameState.None) {
                AutoMove = false;
                // Making the body kinematic freezes it once the match has left the None state.
                m_Rigidbody.isKinematic = true;
            }
        }
    }

    void FixedUpdate() {
        if(Target != null) {
            if (AutoMove && RB_AIManager.Instance.CurrentState == GameState.None) {
                m_Rigidbody.velocity = transform.forward * CurrentSpeed;
            }
        }
    }

    void GetNearestTarget(Transform seeker) {
        Target = null;
        // Only tops closer than 1000 units can be chosen.
        closestDist = 1000f;
        for(int i = 0; i < RB_AIManager.Instance.RB_AIs.Count; i++) {
            float f_dist = 0f;
            if (seeker != null && RB_AIManager.Instance.RB_AIs[i].m_Transform != null) {
                f_dist = Vector3.Distance(seeker.position, RB_AIManager.Instance.RB_AIs[i].m_Transform.position);
            }
            if (f_dist < closestDist && seeker != RB_AIManager.Instance.RB_AIs[i] && RB_AIManager.Instance.RB_AIs[i].m_Transform != m_Transform && !RB_AIManager.Instance.RB_AIs[i].Occupied) {
                closestDist = f_dist;
                Target = RB_AIManager.Instance.RB_AIs[i].m_Transform;
                // Occupied keeps other AIs from choosing this top until the next ResetTargets
                // clears the marks.
                RB_AIManager.Instance.RB_AIs[i].Occupied = true;
            }
        }
    }

    void GetRandomSpawn() {
        RandomTarget = true;
        int index = Random.Range(0, RB_AIManager.Instance.AISpawns.Length);
        Target = RB_AIManager.Instance.AISpawns[index];
    }

    void SwitchTarget() {
        ResetTargets();
        SwitchSpeed();
        // Random.value above 0.5 gives even odds between the two targeting modes.
        bool searchNearest = Random.value > 0.5f; //false: getrandomspawn
        if (searchNearest) {
            GetNearestTarget(m_Transform);
        } else {
            GetRandomSpawn();
        }
    }

    void SwitchSpeed() {
        CurrentSpeed = Random.Range(minSpeed, maxSpeed);
    }

    void ResetTargets() {
        for(int i = 0; i < RB_AIManager.Instance.RB_AIs.Count; i++) {
            RB_AIManager.Instance.RB_AIs[i].Occupied = false;
        }
    }
}
