using System;

namespace Assets._Scripts.All.Attributes{

    /// <summary>
    /// Fout selectable control item it only For MoveSelectable
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SelectableAttribute :Attribute
    {
        /// <summary>
        /// MoveSelectable only checks whether T carries this attribute. It does not read this flag.
        /// </summary>
        public bool DoubleCkicked;//item whith this parameter will be deselect after double click if this item is disabled double click it will be ignored
    }
}
