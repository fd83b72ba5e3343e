/*
 * Holds the Animator disabled for a random whole number of seconds after the object wakes and then
 * enables it, so copies of one animation don't all start in step.
 */
using UnityEngine;
using System.Collections;
using System;

namespace EduUtils.Visual
{

    [RequireComponent(typeof(Animator))]
    public class AnimRandomStart : MonoBehaviour
    {

        public Animator AnimationControler;

        [Range(0, 100)]
        public int MinStartTime;

        [Range(1, 100)]
        public int MaxStartTime;

        [ReadOnly, SerializeField]
        private int ActualStartTime = -1;

        private void Awake()
        {
            AnimationControler.enabled = false;
            // The int overload excludes the maximum, so MinStartTime 2 and MaxStartTime 5 wait 2,
            // 3 or 4 seconds.
            ActualStartTime = UnityEngine.Random.Range(MinStartTime, MaxStartTime);
            StartCoroutine(WaitForStartTime());
        }

        private IEnumerator WaitForStartTime()
        {
            yield return new WaitForSeconds(ActualStartTime);
            AnimationControler.enabled = true;
        }
    }
}
