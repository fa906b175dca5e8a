namespace Soomla.Store.Example
{
    using UnityEngine;

    public class purchaseAds : MonoBehaviour
    {
        private static purchaseAds instance = null;

        /// <summary>
        /// Public handler with an empty body; calling it has no effect.
        /// </summary>
        public void onSoomlaStoreInitialized()
        {

        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnGUI()
        {
        }


    }
}
