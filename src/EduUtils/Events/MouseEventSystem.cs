using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// Receives the mouse events that MouseEventProccessor finds for its object, while enabled.
    /// </summary>
    public class MouseEventSystem : MonoBehaviour
    {
        public event UnityAction<GameObject, MouseEventType> MouseEvent;

        public void sendEvent(MouseEventType type)
        {
            if (enabled)
            {
                MouseEvent?.Invoke(gameObject, type);
            }
        }
    }
}
