/*
 * Turns a mouse drag or a single-finger touch into one-frame swipe flags for the four directions.
 * Each Update clears the flags, records where a press or touch began, and measures how far the
 * pointer has moved since then. Once that distance reaches 40 pixels, the larger axis decides the
 * direction and the drag ends. Other scripts read the flags and the delta through the read-only
 * properties during the same frame.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{
    private bool swipeLeft;
    private bool swipeRight;
    private bool swipeUp;
    private bool swipeDown;

    /// <summary>
    /// startTouch is the screen position in pixels where the current drag began; swipeDelta is the
    /// offset from it measured this frame.
    /// </summary>
    private Vector2 startTouch, swipeDelta;
    private bool isDraging;

    public Vector2 SwipteDelta { get { return swipeDelta; } }

    public bool SwipeLeft { get { return swipeLeft; } }
    public bool SwipeRight { get { return swipeRight; } }
    public bool SwipeUp { get { return swipeUp; } }
    public bool SwipeDown { get { return swipeDown; } }

    // Update is called once per frame
    void Update()
    {
        // The flags are cleared every frame, so a detected swipe is visible for exactly one frame.
        swipeLeft = swipeRight = swipeUp = swipeDown = false;

        if (Input.GetMouseButtonDown(0))
        {
            isDraging = true;
            startTouch = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Reset();
        }

        // Touch is checked after the mouse, so a touch that begins in the same frame sets the
        // start point.
        if (Input.touches.Length > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                isDraging = true;
                startTouch = Input.touches[0].position;
            }
            else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
            {
                Reset();
            }
        }

        // Without an active drag the delta stays zero, so no swipe can fire.
        swipeDelta = Vector2.zero;
        if (isDraging)
        {
            if (Input.touches.Length > 0)
            {
                swipeDelta = Input.touches[0].position - startTouch;
            }
            else if (Input.GetMouseButton(0))
            {
                swipeDelta = (Vector2)Input.mousePosition - startTouch;
            }
        }

        if (swipeDelta.magnitude >= 40)
        {
            float x = swipeDelta.x;
            float y = swipeDelta.y;
            // For example, a delta of (30, -35) has magnitude of about 46, and |y| is larger, so
            // it counts as a down swipe; when |x| equals |y| the swipe is treated as vertical.
            if (Mathf.Abs(x) > Mathf.Abs(y))
            {

                if (x < 0)
                {
                    swipeLeft = true;
                }
                else
                {
                    swipeRight = true;
                }

            }
            else
            {

                if (y < 0)
                {
                    swipeDown = true;
                }
                else
                {
                    swipeUp = true;
                }
            }

            // The drag ends as soon as one swipe is reported, so one press yields at most one
            // swipe.
            Reset();
        }
    }

    private void Reset()
    {
        isDraging = false;
        startTouch = swipeDelta = Vector2.zero;
    }
}
