/*
 * Each Update, while captureEvents is on, maps the mouse through EDUCam.Instance's camera into
 * world space and takes the 2D collider at that point and its MouseEventSystem, if any. With
 * captureMouseMouveEvents on, a change of target sends EXIT to the old one, then ENTER to the new
 * one, and an unchanged target gets OVER every frame. CLICK goes to the target on the frame the
 * left button goes down. EDUCam.Instance must be set before the first Update.
 */
using EduUtils.Common;
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Turns the mouse into events for the MouseEventSystem of the collider under the pointer.
    /// </summary>
    public class MouseEventProccessor : MonoBehaviour
    {
        private static MouseEventProccessor _instance;

        public static MouseEventProccessor Instance
        {
            get
            {
                // Created on first use if none has woken; Awake also sets it, so the last one to
                // wake wins.
                if (_instance == null)
                {
                    _instance = new GameObject("Mouse Event Proccessor").AddComponent<MouseEventProccessor>();
                }
                return _instance;
            }
        }

        public bool captureEvents = true;
        public bool captureMouseMouveEvents;

        private MouseEventSystem _hovered;

        void Awake()
        {
            _instance = this;
        }

        void Update()
        {
            if (!captureEvents)
            {
                return;
            }

            var point = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition);
            var hit = Physics2D.OverlapPoint(point);
            var target = hit != null ? hit.GetComponent<MouseEventSystem>() : null;

            if (captureMouseMouveEvents)
            {
                if (_hovered != target)
                {
                    if (_hovered != null) _hovered.sendEvent(MouseEventType.EXIT);
                    _hovered = target;
                    if (target != null) target.sendEvent(MouseEventType.ENTER);
                }
                else if (target != null)
                {
                    target.sendEvent(MouseEventType.OVER);
                }
            }

            if (target != null && Input.GetMouseButtonDown(0))
            {
                target.sendEvent(MouseEventType.CLICK);
            }
        }
    }
}
