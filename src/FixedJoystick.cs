/*
 * A joystick whose centre is fixed at its background's screen position. Dragging sets a direction
 * vector and moves the handle, and the walk flag is true from press until release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class FixedJoystick : Joystick
{
    [HideInInspector]
    public bool walk = false;

    Vector2 joystickPosition = Vector2.zero;
    public Camera main;
    void Start()
    {
   
        joystickPosition = RectTransformUtility.WorldToScreenPoint(main, background.position);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickPosition;
        // Within a quarter of the background width the vector scales linearly, and beyond that it
        // becomes a unit vector. For example, with a width of 200, a drag of 25 px to the right
        // gives 25 / 50 = (0.5, 0).
        inputVector = (direction.magnitude > background.sizeDelta.x / 4f) ? direction.normalized : direction / (background.sizeDelta.x / 4f);
        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
        walk = true;
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
        walk = false;
    }
}
