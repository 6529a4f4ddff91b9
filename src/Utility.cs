using UnityEngine;

/// <summary>
/// Touch helpers read from the mouse, which the engine gives for the first touch.
/// </summary>
public class Utility
{
    public static bool isTouched()
    {
        return Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0);
    }

    public static TouchPhase getTouched_Phase2D(int touchIndex)
    {
        if (Input.GetMouseButtonDown(0))
        {
            return TouchPhase.Began;
        }
        if (Input.GetMouseButtonUp(0))
        {
            return TouchPhase.Ended;
        }
        return TouchPhase.Moved;
    }

    /// <summary>
    /// The touch in world space.
    /// </summary>
    public static Vector2 getPositionVector2()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    /// <summary>
    /// True in the frame a press begins on that collider.
    /// </summary>
    public static bool isClicked_2D(Collider2D collider)
    {
        return Input.GetMouseButtonDown(0) && collider != null && collider.OverlapPoint(getPositionVector2());
    }
}
