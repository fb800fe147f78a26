/*
 * Turns a UI drag into a yaw for the player top. The drag's start point and current pointer point
 * are projected onto the UI rectangle under the pointer, and their difference sets the rotation of
 * Player_t, which RB_Player assigns when it is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerEvent : MonoBehaviour,  IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {

    private Vector3 startPoint;
    public Transform Player_t;
    public Vector3 PositionWithEventData(PointerEventData eventData) {
        if (eventData.pointerEnter != null && eventData.pointerEnter.transform as RectTransform != null) {
            RectTransform trans = eventData.pointerEnter.transform as RectTransform;
            Vector3 endPoint;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(trans, eventData.position, eventData.pressEventCamera, out endPoint))
            { }
            return endPoint;
        } else {
            // With no rectangle under the pointer, the origin is used.
            return Vector3.zero;
        }
    }

    public void OnPointerDown(PointerEventData eventData) {

    }

    public void OnPointerUp(PointerEventData eventData)
    {

    }

    public void OnBeginDrag(PointerEventData eventData) {
        startPoint = PositionWithEventData(eventData);
    }

    public void OnDrag(PointerEventData eventData) {
        Vector3 endPoint = PositionWithEventData(eventData);
        Vector3 delta = (endPoint - startPoint);
        DoRotate(delta);
    }

    public void OnEndDrag(PointerEventData eventData) {

    }

    public void DoRotate(Vector3 d) {
        // A drag with no vertical change is skipped, avoiding a division by zero in the
        // arctangent.
        if (d.y.Equals(0f)) { return; }
        float angle = Mathf.Atan(d.x / d.y) * 180 / Mathf.PI;
        // Atan alone spans only -90 to 90 degrees; adding 180 for downward drags covers the rest,
        // e.g. (1,1) gives 45 and (1,-1) gives -45+180=135.
        if (d.y < 0) angle += 180;
        Player_t.rotation = Quaternion.Euler(0f, angle, 0f);
    }
}
