using UnityEngine;
using UnityEngine.EventSystems;

public class FloatingJoystick : Joystick
{
    Vector2 joystickCenter = Vector2.zero;

    void Start()
    {
        background.gameObject.SetActive(false);
    }

    //assign the dib and multuply the normalized where the pointer is on the background
    //multiply by handlelimiter to get the middle pointer or where you want to dribble
    //with control of the limiter
    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direct = eventData.position - joystickCenter;
        // The radius is half the background width. With a width of 200, a 50 pixel drag gives 0.5,
        // and anything past 100 pixels is cut to length 1.
        inputVector = (direct.magnitude > background.sizeDelta.x / 2f) ? direct.normalized : direct / (background.sizeDelta.x / 2f);
        ClampJoystick();
        // The handle is offset by input times radius, scaled by handleLimit.
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    //sets the joystick center eqauls to the point from where you putted your finger to
    //background is disabled(default) and when you put your finger into the screen
    //it activate the background where the player puts the finger in the location
    public override void OnPointerDown(PointerEventData eventData)
    {
        background.gameObject.SetActive(true);
        background.position = eventData.position;
        handle.anchoredPosition = Vector2.zero;
        // The centre is kept in screen pixels, the same space as the drag positions it is
        // subtracted from.
        joystickCenter = eventData.position;
    }

    //sets disable back the background when the player hides the finger
    public override void OnPointerUp(PointerEventData eventData)
    {
        background.gameObject.SetActive(false);
        // The handle is not moved back here; OnPointerDown recentres it on the next touch.
        inputVector = Vector2.zero;
    }

}
