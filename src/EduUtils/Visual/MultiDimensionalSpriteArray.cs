/*
 * A non-generic, Serializable form of MultiDimensionalArray holding ObjectSequence entries, sized
 * through the base constructor.
 */
using UnityEngine;
using System;
using EduUtils.Common;

namespace EduUtils.Visual
{
    [Serializable]
    public class MultiDimensionalSpriteArray : MultiDimensionalArray<ObjectSequence>
    {
        public MultiDimensionalSpriteArray(int size) : base(size)
        {
        }
    }
}
