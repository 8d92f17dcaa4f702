/// <summary>
/// Nine joystick directions, NONE first, and the delegate that reports one.
/// </summary>
public enum TouchPosition
{
    NONE, UP, RIGHT_UP, RIGHT, RIGHT_DOWN, DOWN, LEFT_DOWN, LEFT, LEFT_UP
}

public delegate void HandleTouch(TouchPosition touchPosition);
