/*
 * Spawns a text label at a world position, gives it a Rigidbody2D, and pushes it once up and to
 * the right through Geom.launchObj.
 */
using UnityEngine;

namespace EduUtils.Visual
{
    public class FloatingText : MonoBehaviour
    {
        /// <summary>
        /// font is a Resources path. The text is created at position.
        /// </summary>
        public static void makeFloatingText(string text, Vector3 position, Color c, string font)
        {
            GameObject ftObj = new GameObject("floatingT");
            ftObj.transform.position = position;
            TextMesh textMesh = ftObj.AddComponent<TextMesh>();
            textMesh.color = c;
            textMesh.font = Resources.Load(font, typeof(Font)) as Font;
            ftObj.AddComponent<Rigidbody2D>();
            textMesh.text = text;

            // The target sits three label widths right and three heights up, so the push direction
            // follows the label's proportions, while launchObj normalizes the vector and fixes its
            // strength at 40.
            Geom.launchObj(ftObj, ftObj.transform.position, new Vector3(ftObj.transform.position.x + textMesh.GetComponent<Renderer>().bounds.size.x * 3,
                ftObj.transform.position.y + textMesh.GetComponent<Renderer>().bounds.size.y * 3,
                ftObj.transform.position.z), 40f);
        }
    }
}
