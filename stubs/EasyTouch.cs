// Stand-in for the EasyTouch touch-input plugin: its gesture events, raised by the host.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public GameObject pickedObject;
        public float deltaPinch;
    }

    public class EasyTouch
    {
        public delegate void GestureHandler(Gesture gesture);

        public static event GestureHandler On_Drag;
        public static event GestureHandler On_PinchIn;
        public static event GestureHandler On_PinchOut;

        /// <summary>
        /// These Raise methods exist only here, for the host; EasyTouch raises its events from
        /// touch input.
        /// </summary>
        public static void RaiseDrag(Gesture gesture)
        {
            if (On_Drag != null)
            {
                On_Drag(gesture);
            }
        }

        public static void RaisePinchIn(Gesture gesture)
        {
            if (On_PinchIn != null)
            {
                On_PinchIn(gesture);
            }
        }

        public static void RaisePinchOut(Gesture gesture)
        {
            if (On_PinchOut != null)
            {
                On_PinchOut(gesture);
            }
        }
    }
}
