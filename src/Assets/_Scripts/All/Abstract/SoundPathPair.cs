using System;
using UnityEngine;

namespace Assets._Scripts.All.Abstract
{
    /// <summary>
    /// T is limited to value types implementing IConvertible, which in practice means enums or
    /// primitive values.
    /// </summary>
    public class SoundPathPair<T> where T :struct, IConvertible
    {
        /// <summary>
        /// Звук
        /// </summary>
        public T Sound { get; set; }
        /// <summary>
        /// Путь к звуку.
        /// </summary>
        public string Path { get; set; }
    }
}
