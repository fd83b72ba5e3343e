/*
 * Switches a sprite between full color and grayscale by putting a grayscale shader material on its
 * SpriteRenderer and setting the shader's _EffectAmount float. Awake builds that material from the
 * shader when none exists yet and applies the serialized intensity. If the shader can't be found,
 * the sprite is made partly transparent instead. Values set through Intensity are applied at once,
 * and Update re-applies _intensity whenever it differs from the last applied value.
 */
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Simple wrapper around the GrayScale shader
    /// </summary>
    [RequireComponent(typeof(SpriteRenderer))]
    public class EDUGrayscale : MonoBehaviour
    {
        /// <summary>
        /// Static, so the shader lookup runs only while no instance has built the material yet, and
        /// every instance starts from the same material.
        /// </summary>
        private static Material GrayScaleMaterial;

        [SerializeField] private float _intensity = 1;
        /// <summary>
        /// Last value pushed to the shader; Update compares it with the serialized _intensity to
        /// catch changes to that field, such as inspector edits.
        /// </summary>
        private float oldItensity = 1;
        private SpriteRenderer _renderer;
        public float Intensity
        {
            get
            {
                return _intensity;
            }
            set
            {
                _intensity = value;
                oldItensity = _intensity;
                SetEffectIntensity(_intensity);
            }
        }

        void Awake()
        {
            if (GrayScaleMaterial == null)
            {
                Shader shader = Shader.Find("Sprites/EDUGrayScale");
                if (shader != null)
                {
                    GrayScaleMaterial = new Material(shader);
                }
            }

            _renderer = GetComponent<SpriteRenderer>();
            if (_renderer != null)
            {
                if (GrayScaleMaterial != null)
                {
                    _renderer.material = GrayScaleMaterial;
                    SetEffectIntensity(_intensity);
                }
                else
                {
                    // Without the shader the sprite is set to 75% alpha instead, as a fallback
                    // look.
                    Debug.LogWarning("Could not load EDUGrayScale shader!!!!");
                    Color color = _renderer.color;
                    color.a = 0.75f;
                    _renderer.color = color;
                }
            }
            else
            {
                Debug.LogWarning("EduGrayScale atached to gameObject with no SpriteRenderer component!");
            }
        }

        public void SetGrayScale()
        {
            SetEffectIntensity(1);
        }

        public void SetColored()
        {
            SetEffectIntensity(0);
        }

        public void SetEffectIntensity(float intensity)
        {
            // Clamped to 0..1, so 1.5 applies as 1 and -0.2 as 0; it needs _renderer from Awake,
            // since it is used without a check.
            intensity = Mathf.Clamp(intensity, 0, 1);
            // Reading renderer.material makes Unity give this renderer its own material copy, so
            // the value set here affects only this sprite.
            _renderer.material.SetFloat("_EffectAmount", intensity);
        }

        void Update()
        {
            if (oldItensity != _intensity)
            {
                // Assigning through the property applies the value and records it, so this branch
                // runs once per change.
                Intensity = _intensity;
            }
        }
    }
}
