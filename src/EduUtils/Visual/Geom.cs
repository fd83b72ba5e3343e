using UnityEngine;

namespace EduUtils.Visual
{
    public class Geom
    {
        public static int _rows;
        public static int _cols;
        public static float _size;

        public static GameObject _gridTemplate;

        public static void launchObj(GameObject objToLaunch, Vector3 launchPoint, Vector3 target, float velocity)
        {
            if (objToLaunch.GetComponent<Rigidbody2D>() == null)
            {
                // Throws instead of silently ignoring objects that have no Rigidbody2D.
                throw new System.Exception("You can only launch an object with rigidbody2D!");
            }
            launchObj(objToLaunch.GetComponent<Rigidbody2D>(), launchPoint, target, velocity);
        }

        public static void launchObj(Rigidbody2D objToLaunch, Vector3 launchPoint, Vector3 target, float velocity)
        {
            // Only x and y are used, and z is ignored.
            Vector2 launchVector = new Vector2(target.x, target.y);
            launchVector -= new Vector2(launchPoint.x, launchPoint.y);
            // The force size equals velocity whatever the distance. If target equals launchPoint,
            // Normalize yields zero, so no force is applied.
            launchVector.Normalize();
            launchVector = Vector2.Scale(launchVector, new Vector2(velocity, velocity));

            // Added once with the default force mode, so the push is scaled by the physics
            // timestep.
            objToLaunch.AddForce(launchVector);
        }

        /// <summary>
        /// Normalizes an angle to be bewteen 0 and 360
        /// </summary>
        /// <param name="rot">the angle in euler angle format</param>
        /// <returns>angle normalized</returns>
        public static float normalRotation(float rot)
        {
            // Works by repeated steps, so the time taken grows with the size of the input: -30
            // gives 330, and 725 gives 5.
            while (rot < 0)
                rot += 360;
            while (rot >= 360)
                rot -= 360;

            return rot;
        }

        /// <summary>
        /// Returns the midpoint between two points
        /// </summary>
        /// <param name="p1">Point 1</param>
        /// <param name="p2">Point 2</param>
        /// <returns>(p1.x + p2.x)/2, (p1.y + p2.y)/2, (p1.z + p2.z)/2</returns>
        public static Vector3 getMidPont(Vector3 p1, Vector3 p2)
        {
            // Example: (0,0,0) and (4,2,6) give (2,1,3).
            return new Vector3((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
        }
    }
}
