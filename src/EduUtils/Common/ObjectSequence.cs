using System;

namespace EduUtils.Common
{
    /// <summary>
    /// One sequence of objects, such as the frames of an animation.
    /// </summary>
    [Serializable]
    public class ObjectSequence
    {
        public UnityEngine.Object[] sequence;
    }
}
