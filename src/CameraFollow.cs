/*
 * Each physics step, moves this object part of the way toward its target's position minus a fixed
 * offset, and can fall back to a preset default target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
    public Transform Target;
    public Transform DefaultTarget;
    private Transform Self;
    public Vector3 targetOffset;
    public float SmoothDamp = 10f;

    // Use this for initialization
    void Start() {
        Self = transform;
    }

    void FixedUpdate() {
        if (Target) {
            Vector3 F_targetPos = Target.position - targetOffset;
            // The lerp factor is Time.deltaTime times SmoothDamp, so at a 0.02 s step and 10 it
            // covers 20% of the remaining gap per step.
            Vector3 F_targetCurrentPos = Vector3.Lerp(Self.position, F_targetPos, Time.deltaTime * SmoothDamp);

            Self.position = F_targetCurrentPos;
        }
    }

    public void SwitchDefault() {
        Target = DefaultTarget;
    }
}
