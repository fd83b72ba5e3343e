using EduUtils.Events;
using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// The Interface scene's controller.
    /// </summary>
    public class MainInterface : MonoBehaviour
    {
        /// <summary>
        /// Whether the full game was bought. Without it only set 1 is open.
        /// </summary>
        public static bool ownsGame;

        [SerializeField] private InterfaceCanvasElement buyBox;

        public void showBuyBox(GameObject sender, MouseEventType type)
        {
            buyBox.Activate();
        }
    }
}
