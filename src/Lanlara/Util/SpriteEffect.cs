/*
 * Flashes a SpriteRenderer by setting its material's _FlashAmount and _FlashColor, then restores
 * the color read in Awake. doFlash starts coFlashColor, which turns the flash on with the given
 * color, waits the duration and turns it off again. fxFlash only switches the amount between 0.8
 * and 0.
 */
using UnityEngine;
using System.Collections;

namespace Lanlara.Util
{
    public class SpriteEffect : MonoBehaviour
    {
        SpriteRenderer sprite;
        public Color originalClor;
        public Material originalMaterial;

        void Awake()
        {
            // The guard captures the renderer and its starting flash color and material once.
            if (sprite == null)
            {
                sprite = GetComponent<SpriteRenderer>();
                originalClor = sprite.material.GetColor("_FlashColor");
                originalMaterial = sprite.material;
            }
        }

        void Start()
        {
            fxFlash(false);
        }


        void Update()
        {
        }

        public void fxFlash(bool flash)
        {
            if (flash)
            {
                sprite.material.SetFloat("_FlashAmount", 0.8f);
            }
            else
            {
                sprite.material.SetFloat("_FlashAmount", 0f);
            }
        }

        Coroutine flash;

        public void doFlash(float duration)
        {
            // A new flash stops the one still running, so two flashes never overlap.
            if (flash != null) StopCoroutine(flash);
            flash = StartCoroutine(coFlashColor(Color.white, duration));
        }

        public void doFlash(Color color, float duration)
        {
            if (flash != null) StopCoroutine(flash);
            flash = StartCoroutine(coFlashColor(color, duration));
        }


        IEnumerator coFlashColor(Color color, float duration)
        {
            fxFlash(true);
            sprite.material.SetColor("_FlashColor", color);

            yield return new WaitForSeconds(duration);

            fxFlash(false);
            sprite.material.SetColor("_FlashColor", originalClor);
            yield break;
        }

        /// <summary>
        /// Stopping all coroutines first keeps a running flash from later resetting its values on
        /// the new material.
        /// </summary>
        public void changeMaterial(Material mat)
        {
            StopAllCoroutines();
            sprite.material = mat;
        }
    }
}
