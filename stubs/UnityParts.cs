// Stand-in for the Unity engine's parts (UnityEngine, .UI, .Events, .EventSystems, .Networking): physics bodies,
// colliders, sound and vibration (each prints one line in place of speaker and device), rendering placeholders,
// the inspector's attributes and the UI components. Only what the game, its added classes and example/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        // Unity's default force mode, on a unit mass: a force over one fixed step
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("AudioSource.PlayOneShot " + (clip ? clip.name : "null")); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("Handheld.Vibrate"); }
    }

    public static class RectTransformUtility
    {
        // The rectangle lies flat facing the screen: a screen point is that point on its plane
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] private List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerEnter;
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Networking
{
    // Nothing here is called; the namespace is only named by a using
    internal static class Placeholder { }
}
