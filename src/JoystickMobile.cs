using UnityEngine;
using UnityEngine.EventSystems;

// the on-screen stick; its knob is child 0
public class JoystickMobile : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public static Vector2 delta;
    public float radius = 100f;

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = Vector2.ClampMagnitude(eventData.position - (Vector2)transform.position, radius);
        transform.GetChild(0).position = transform.position + (Vector3)offset;
        // PlayerControl negates x, so a drag to the right gives a negative delta.x.
        delta = new Vector2(-offset.x, offset.y) / radius;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        delta = Vector2.zero;
        transform.GetChild(0).position = transform.position;
    }
}
