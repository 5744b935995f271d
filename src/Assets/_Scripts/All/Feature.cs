using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets._Scripts.All
{
    public static class Feature
    {
        /// <summary>
        /// Runs the callback after that much game time. The runner lives in the current scene, so
        /// calls still pending end with it.
        /// </summary>
        public static void Invoke(float seconds, Action callback)
        {
            if (!_runner)
            {
                _runner = new GameObject("Feature").AddComponent<Runner>();
            }
            _runner.StartCoroutine(_Invoke(seconds, callback));
        }

        /// <summary>
        /// A random element of the list.
        /// </summary>
        public static T Some<T>(this IList<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }

        private static Runner _runner;

        private static IEnumerator _Invoke(float seconds, Action callback)
        {
            yield return new WaitForSeconds(seconds);
            callback();
        }

        private class Runner : MonoBehaviour
        {
        }
    }
}
