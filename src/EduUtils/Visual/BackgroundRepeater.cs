/*
 * Slides the object left from where it started at scrollSpeed units per second, snapping back
 * every tileSizeZ units for an endless loop.
 */
using UnityEngine;

namespace EduUtils.Visual
{
    public class BackgroundRepeater : MonoBehaviour
    {
        public float scrollSpeed;
        public float tileSizeZ;

        private Vector3 startPosition;

        void Start()
        {
            startPosition = transform.position;
        }

        void Update()
        {
            // Mathf.Repeat wraps the distance: speed 2 and tile 10 at 6 seconds give 12, which
            // wraps to 2.
            float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeZ);
            transform.position = startPosition + Vector3.left * newPosition;
        }
    }
}
