/*
 * Destroys its own GameObject once the inherited Done event fires, waiting in a coroutine until
 * the end of that frame.
 */
using System.Collections;
using EduUtils.Events;
using UnityEngine;

namespace EduUtils.Visual
{
    public class DOTweenCleaner : ArbitraryEvent
    {
        private void Awake()
        {
            Done += doneTween;
        }

        private void doneTween(GameObject target)
        {
            StartCoroutine(destroyMe());
        }

        IEnumerator destroyMe()
        {
            yield return new WaitForEndOfFrame();
            Destroy(gameObject);
        }
    }
}
