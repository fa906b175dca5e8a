/*
 * Shakes the camera for 0.5 s when any ToyEngine raises OnGameOver.
 */
using UnityEngine;

namespace Lanlara.AnimalGaga
{
    public class ToyCamera : MonoBehaviour {

        public BRANELOR_Shakable shackable;

        /// <summary>
        /// The event is static, so the handler is removed in OnDisable to keep a disabled camera
        /// from receiving it.
        /// </summary>
        void OnEnable()
        {
            ToyEngine.OnGameOver += ToyEngine_OnGameOver;
        }

        private void ToyEngine_OnGameOver(ToyEngine obj)
        {
            shackable.shakeCamera(0.5f, Vector3.one * 0.5f);
        }

        void OnDisable()
        {
            ToyEngine.OnGameOver -= ToyEngine_OnGameOver;
        }
    }
}
