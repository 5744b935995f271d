/*
 * Turns left mouse clicks into selection events for components of type T. A press raycasts from
 * the main camera, picks the item and raises the down and double-click events. The matching
 * release raises the up event and calls the item's own Select. Because button state is read per
 * frame, Select must be polled every frame. Click time and the last item persist between calls.
 */
using System;
using Assets._Scripts.All.Abstract.Interfaces;
using Assets._Scripts.All.Attributes;
using UnityEngine;
using System.Linq;

namespace Assets._Scripts.All {
    /// <summary>
    /// Класс для вызова методов при выделении обьекта, реализующего интерфейс ISelectable.
    /// Если тип обладает атрибутом Selectable, после двойного клика выделение сбрасывается.
    /// </summary>
    /// <typeparam name="T">тип, реализующий интерфейс ISelectable</typeparam>
    [Selectable(DoubleCkicked = true)]
    class SelectSelecteble<T> where T: MonoBehaviour,ISelectable {
        T _selectableItem;
        T _lastSelectItem;
        float _clickTime;
        private const float DeltaTime = .5f;

        public SelectSelecteble() {
            // Clearing the last item stops a following press from pairing with it, and this
            // subscription leaves OnDoubleClick non-null.
            OnDoubleClick += item => {
                _lastSelectItem = default(T);
            };
        }

        #region Events

        public event Action<T> OnMouseButtonDown;
        public event Action<T> OnMouseButtonUp;
        public event Action<T> OnDoubleClick;

        #endregion

        /// <summary>
        /// обработка выделения обьекта
        /// </summary>
        public void Select() {
            if(Input.GetMouseButtonDown(0)) {
                var mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hitInfo;
                if(!Physics.Raycast(mouseRay, out hitInfo, 500f) || !hitInfo.collider.GetComponent<T>())
                    return;

                _selectableItem = hitInfo.collider.gameObject.GetComponent<T>();

                if(_selectableItem == null)
                    return;

                // Same item pressed within 0.5 s: presses at 1.0 and 1.4 pair, but presses at 1.0
                // and 1.6 do not.
                if(_clickTime + DeltaTime >= Time.time && _lastSelectItem == _selectableItem) {
                    if(OnDoubleClick != null) {
                        var type = typeof (T);
                        var attributeData = type.GetCustomAttributes(true);
                        // When T carries SelectableAttribute, both fields are cleared, so the
                        // coming release raises no up event and the next press starts fresh.
                        if(attributeData.OfType<SelectableAttribute>().Any()) {
                            OnDoubleClick(_selectableItem);
                            OnMouseButtonDown?.Invoke(_selectableItem);
                            _lastSelectItem = _selectableItem = null;
                            return;
                        }
                        OnDoubleClick(_selectableItem);
                    }
                }

                _clickTime = Time.time;
                _lastSelectItem = _selectableItem;
                OnMouseButtonDown?.Invoke(_selectableItem);
                return;
            }

            // Runs only after a press that hit an item and was not consumed by the attribute path;
            // clearing the item afterwards makes each press yield at most one up event.
            if(Input.GetMouseButtonUp(0) && _selectableItem != null) {
                OnMouseButtonUp?.Invoke(_selectableItem);
                _selectableItem.Select();
                _selectableItem = null;
            }
        }
    }
}
