using System;

namespace Assets._Scripts.All.Attributes {
    /// <summary>
    /// Атрибут для включения двойных нажатий
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    class SelectableAttribute : Attribute {
        /// <summary>
        /// Only presence of the attribute is checked; this value is never read.
        /// </summary>
        public bool DoubleCkicked { get; set; }
    }
}
