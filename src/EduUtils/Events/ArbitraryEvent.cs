using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// Raises Done when something outside the scripts, such as an animation event, calls fireDone.
    /// </summary>
    public class ArbitraryEvent : MonoBehaviour
    {
        public event UnityAction<GameObject> Done;

        public void fireDone()
        {
            Done?.Invoke(gameObject);
        }
    }
}
