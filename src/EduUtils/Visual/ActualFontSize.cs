using UnityEngine;
using UnityEngine.UI;

namespace EduUtils.Visual
{
    /// <summary>
    /// Reports the font size used for best fit, also in the editor view
    /// </summary>
    [ExecuteInEditMode]
    public class ActualFontSize : MonoBehaviour
    {
        public float FontSize;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // Runs every frame, in the editor too. It needs a legacy Text component on the same
            // object.
            FontSize = GetComponent<Text>().cachedTextGenerator.fontSizeUsedForBestFit;
        }
    }
}
