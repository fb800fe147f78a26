/*
 * Shared collision rules for the player and AI tops. Touching another top plays a random hit
 * sound, pauses AutoMove for 0.4 s and pushes this top away from the contact point, while touching
 * an Out collider pockets it. Pocketing credits the player with a kill if the player hit this top
 * last, reports the loss to the manager and destroys the object 0.2 s later.
 */
using UnityEngine;

public class RB_Collision : MonoBehaviour {
    public GameObject LastCollidedObject;
    public float PushbackForce = 5f;
    public float MinForce = 1200f;
    public float MaxForce = 1500f;
    public bool Occupied;
    public bool isAI;
	public bool isDead; //Extra dead check;

    //Main Components;
    public Rigidbody m_Rigidbody;
	public Transform m_Transform;
    public bool AutoMove;

    public AudioClip[] CollisionSounds;  //Collision Sounds of the top;
    public AudioClip PocketSound; //SFX when pocketed;
    [HideInInspector] public AudioSource m_Audio;

    void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.CompareTag("RB")) { //Collision with Top;
			
			LastCollidedObject = collision.gameObject;
            CollisionSound();
			AutoMove = false;
            // Contact point minus centre, negated, points from the contact back through this top,
            // that is, away from the other one.
            Vector3 F_point = collision.contacts[0].point - m_Transform.position;
            F_point = -F_point.normalized;
            // The player gets only PushbackForce while AIs get 1200 to 1500, so AIs bounce much
            // harder.
            if (!isAI) {
                m_Rigidbody.AddForce(F_point * PushbackForce);
            } else {
                m_Rigidbody.AddForce(F_point * Random.Range(MinForce, MaxForce));
            }
            Invoke("ResumeAutoMove", 0.4f);
		}

		if (collision.gameObject.CompareTag("Out") && !isDead) { //Collistion with edge;
            if (SaveData.Instance.Vibration)
            {
                Handheld.Vibrate();
            }
            m_Audio.PlayOneShot(PocketSound);
            if (LastCollidedObject != null && LastCollidedObject.GetComponent<RB_Player>() && !isDead) {
				isDead = true;
                RB_AIManager.Instance.AddToPocket();
			}

			// An AI's removal may end the match as a win; the player's loss is reported with the
			// name of the last top it hit.
			if (GetComponent<RB_AI> ()) {
                RB_AIManager.Instance.RemoveFromAI(GetComponent<RB_AI> ());
			} else {
				if (GetComponent<RB_Player> ()) {
					if (LastCollidedObject != null) {
						RB_AIManager.Instance.GameLose (LastCollidedObject.name);
					} else {
						RB_AIManager.Instance.GameLose (string.Empty);
					}

				}
			}
			// isDead keeps a second Out contact before destruction from reporting the loss again.
			isDead = true;
			Destroy(gameObject, 0.2f);
		}
	}

	public void ResumeAutoMove() {
		AutoMove = true;
	}

	void CollisionSound() {
		int rand = Random.Range (0, CollisionSounds.Length);
		m_Audio.PlayOneShot (CollisionSounds [rand]);
	}

    public void ResumeAutoMoveDelayed()
    {
        Invoke("ResumeAutoMove", 0.4f);
    }
}
