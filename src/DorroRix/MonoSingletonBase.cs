/*
 * Generic base that keeps the most recently awakened component, cast to T, in a static field and
 * returns it through instance.
 */
using UnityEngine;

namespace DorroRix
{
    public class MonoSingletonBase<T> : MonoBehaviour where T : class
    {
        private static T singleTonObject;

        public virtual void Awake()
        {
            singleTonObject = this as T;
        }

        public static T instance
        {
            get
            {
                return singleTonObject;
            }
        }
    }
}
