// Stand-in for Unity's UI, event system and XR device (not Unity's code): they keep what they are told.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        /// <summary>
        /// value is a plain field here; Unity's Slider clamps it to its range and raises
        /// onValueChanged on a change.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerClick
    }

    public class PointerEventData
    {
    }

    public class EventTrigger : Component
    {
        public List<Entry> triggers = new List<Entry>();

        public void OnPointerClick(PointerEventData eventData)
        {
            foreach (var entry in triggers)
            {
                if (entry.eventID == EventTriggerType.PointerClick)
                {
                    entry.callback(eventData);
                }
            }
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public Action<PointerEventData> callback;
        }
    }
}

namespace UnityEngine.XR
{
    public static class InputTracking
    {
        public static bool disablePositionalTracking;
    }

    public static class XRDevice
    {
        public static readonly Dictionary<Camera, bool> autoXRCameraTrackingDisabled = new Dictionary<Camera, bool>();

        public static void DisableAutoXRCameraTracking(Camera camera, bool disabled)
        {
            autoXRCameraTrackingDisabled[camera] = disabled;
        }
    }
}
