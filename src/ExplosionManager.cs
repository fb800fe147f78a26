/*
 * Runs a repeating blast hazard: a countdown shows a crosshair and a warning while the blast point
 * drifts to random spots, then enables the trigger sphere while the blast grows. Tops tagged RB
 * that enter the sphere are queued, and one second later Explode reverses and amplifies their
 * velocities, plays the effect and sound, and restarts the countdown. The Exploded flag allows one
 * blast per cycle until DeactivateExplosion clears it four seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ExplosionManager : MonoBehaviour {
    public GameObject Crosshair;
    public Transform Explosion;
    public GameObject ExplosionEffect;
    public SphereCollider sphereCol;
    public GameObject WarningObj;
    public AudioClip BlastSound;

    private AudioSource audio_blast;
    public List<GameObject> CollidedTops = new List<GameObject>();

    private bool Exploded;

    //Start;
    void Start() {
        audio_blast = GetComponent<AudioSource>();
        // Starts at a tenth of full size; the countdown later tweens it up to full size.
        Explosion.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        WarningObj.SetActive(false);
        sphereCol = GetComponent<SphereCollider>();
        Crosshair.SetActive(false);
    }

    public void InitExplosion() {
        // Stopping running coroutines first keeps a repeated call from running two countdowns at
        // once.
        StopAllCoroutines();
        StartCoroutine(StartExplosionCountdown());
    }

    //Random Move;
    public void ChangePosition() {
        // Random.Range with int arguments excludes the upper bound, so x and z are whole numbers
        // from -11 to 10.
        float f_x = Random.Range(-11, 11);
        float f_z = Random.Range(-11, 11);

        Explosion.DOMove(new Vector3(f_x, 12f, f_z), 4f);
    }

    //Start Explosion;
    public IEnumerator StartExplosionCountdown() {
        // Timeline: 5 s idle, 5 s of drifting to a new spot every 2 s, 1 s still, then the sphere
        // is active for 2 s while the blast grows.
        yield return new WaitForSeconds(5f);
        Crosshair.SetActive(true);
        InvokeRepeating("ChangePosition", 0f, 2f);
        WarningObj.SetActive(true);

        yield return new WaitForSeconds(5f);
        CancelInvoke();
        yield return new WaitForSeconds(1f);
        sphereCol.enabled = true;
        Explosion.DOScale(new Vector3(1f, 1f, 1f), 2f);
        WarningObj.SetActive(false);

        yield return new WaitForSeconds(2f);
        sphereCol.enabled = false;
        Crosshair.SetActive(false);
    }

    void OnTriggerEnter(Collider collision) {
        if (collision.gameObject.CompareTag("RB") && !Exploded) {
            CollidedTops.Add(collision.gameObject);
            // Several entries each schedule Explode; the Exploded guard lets only the first of
            // those calls act.
            Invoke("Explode", 1f);
        }
    }

    void Explode() {
        if (!Exploded) {
            Exploded = true;
            // Drops tops destroyed since they entered, such as ones pocketed in the meantime,
            // before their components are read.
            CleanUpObjects();
            for (int i = 0; i < CollidedTops.Count; i++) {
                CollidedTops[i].GetComponent<RB_Collision>().AutoMove = false;
                // Reverses the velocity and scales it by 2.5, e.g. (4,0,2) becomes (-10,0,-5);
                // AutoMove is off, so FixedUpdate on the top does not overwrite it until movement
                // resumes 0.4 s later.
                CollidedTops[i].GetComponent<Rigidbody>().velocity = -CollidedTops[i].GetComponent<Rigidbody>().velocity * 2.5f;
                CollidedTops[i].GetComponent<RB_Collision>().ResumeAutoMoveDelayed();
            }
            ExplosionEffect.SetActive(true);
            audio_blast.PlayOneShot(BlastSound);
            Debug.Log("EXPLODED");
            CollidedTops.Clear();
            Invoke("DeactivateExplosion", 4f);
            StartCoroutine(StartExplosionCountdown());
        }
    }

    void CleanUpObjects() {
        // Walks backwards so RemoveAt does not shift indices still to be visited.
        for (int i = CollidedTops.Count - 1; i >= 0; i--) {
            if (CollidedTops[i] == null) {
                CollidedTops.RemoveAt(i);
            }
        }
    }

    void DeactivateExplosion() {
        ExplosionEffect.SetActive(false);
        Exploded = false;
    }
}
