using UnityEngine;

namespace EduUtils.Visual
{
    [RequireComponent(typeof(LineRenderer)), ExecuteInEditMode]
    public class LineRendererLayer : MonoBehaviour
    {
        /// <summary>
        /// An empty value leaves the renderer's sorting layer unchanged.
        /// </summary>
        public string sortingLayer;

        private Renderer getMeshRenderer()
        {
            return gameObject.GetComponent<Renderer>();
        }

        // Update is called once per frame
        void Update()
        {
            // if a layer is set and differs from the renderer's current one
            if (getMeshRenderer().sortingLayerName != sortingLayer && sortingLayer != "")
            {
                // Reapplied every frame, in the editor too, whenever the layer differs.
                getMeshRenderer().sortingLayerName = sortingLayer;
            }
        }
    }
}
