// Stand-in for Lean Touch (Lean.Touch): the swipe event and the finger it carries; the host raises swipes.
using System;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public Vector2 SwipeScreenDelta { get; internal set; }
    }

    public class LeanTouch : MonoBehaviour
    {
        public static event Action<LeanFinger> OnFingerSwipe;

        static LeanTouch() { Engine.Resetting += () => OnFingerSwipe = null; }

        // Stand-in only: the host reports a finished swipe of delta screen pixels.
        public static void RaiseSwipe(Vector2 delta)
        {
            if (OnFingerSwipe != null) OnFingerSwipe(new LeanFinger { SwipeScreenDelta = delta });
        }
    }
}
