/// <summary>
/// Lists three joystick axis modes: all axes, horizontal only, vertical only.
/// </summary>
public enum JoystickMode
{ AllAxis, Horizontal, Vertical }
