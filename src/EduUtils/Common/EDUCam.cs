/*
 * Keeps the most recently woken camera marker in the static Instance and caches its Camera, which
 * MouseEventProccessor reads to map the mouse.
 */
using UnityEngine;

namespace EduUtils.Common
{
    /// <summary>
    /// Marks the scene's camera.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class EDUCam : MonoBehaviour
    {
        public static EDUCam Instance { get; private set; }

        public Camera attachedCamera;

        void Awake()
        {
            Instance = this;
            attachedCamera = GetComponent<Camera>();
        }
    }
}
