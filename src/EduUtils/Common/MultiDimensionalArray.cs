/*
 * Wraps one array of the given size in a serializable class.
 */
using System;

namespace EduUtils.Common
{
    [Serializable]
    public class MultiDimensionalArray<T>
    {
        public T[] array;

        public MultiDimensionalArray(int size)
        {
            array = new T[size];
        }
    }
}
