/*
 * Drives mouse picking, dragging and double-click detection for one kind of scene object. MoveItem
 * is meant to be called every frame and handles only one of press, hold or release per call. A
 * press raycasts from the main camera, selects the hit item and records it with the click time;
 * holding drags it; release unselects and forgets it. A second press on the same item within
 * DeltaTime counts as a double click, and the constructor's handler clears the remembered item
 * when one fires.
 */
using System;
using System.Linq;
using Assets._Scripts.All.Abstract.Interfaces;
using UnityEngine;

namespace Assets._Scripts.All
{
    /// <summary>
    /// Clas for control ISelectable item controlled by mouse
    /// </summary>
    [Attributes.Selectable(DoubleCkicked=true)]
    public class MoveSelectable<T> where T:MonoBehaviour,ISelectable
    {
        public event Action<T> OnMouseButtonDown;
        public event Action<T> OnMouseButton;
        public event Action<T> OnMouseButtonUp;
        public event Action<T> OnDoubleClick;

        public MoveSelectable()
        {
            OnDoubleClick += (item) =>
            {
                _lastSelectItem = null;//checki if item DoubleCkicked = true
            };
        }

        private T _selectableItem;
        private T _lastSelectItem;
        private float _clickTime;
        /// <summary>
        /// Double-click window in seconds: presses at 2.0 s and 2.4 s on the same item qualify, 2.0
        /// s and 2.6 s do not.
        /// </summary>
        private const float DeltaTime = .5f;

        public void MoveItem()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 500.0f))
                {
                    if (!hit.collider.GetComponent<T>()) return;
                    _selectableItem = hit.collider.gameObject.GetComponent<T>();
                    if (_selectableItem == null) return;
                    _selectableItem.Select();
                    if (_clickTime + DeltaTime >= Time.time && _lastSelectItem == _selectableItem)
                    {
                        Debug.Log(1);
                        if(OnDoubleClick != null)
                        {
                            Debug.Log(2);
                            var itemType = typeof(T);// reflection for item
                            var attributes = itemType.GetCustomAttributes(true);
                            // When T carries SelectableAttribute, the double click ends the
                            // gesture: both fields are nulled after the events, so the hold and
                            // release branches skip the following frames. Otherwise the press
                            // falls through and is recorded as usual.
                            if (attributes.OfType<Attributes.SelectableAttribute>().Any())
                            {
                                Debug.Log(3);
                                OnDoubleClick(_selectableItem);
                                if (OnMouseButtonDown != null) OnMouseButtonDown(_selectableItem);
                                _lastSelectItem = _selectableItem = null;
                                return;
                            }
                            Debug.Log(4);
                            OnDoubleClick(_selectableItem);
                        }
                        
                    }
                    _clickTime = Time.time;
                    _lastSelectItem = _selectableItem;
                    if(OnMouseButtonDown != null)OnMouseButtonDown(_selectableItem);
                }
            }
            else if (Input.GetMouseButton(0) && _selectableItem != null)
            {
                // Vector2.Lerp drops z, so the item lands at z 0; a factor of 5 * deltaTime at 60
                // fps closes about 8% of the remaining gap each frame.
                _selectableItem.transform.position = Vector2.Lerp(_selectableItem.transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition), 5f * Time.deltaTime);
                if (OnMouseButton != null) OnMouseButton(_selectableItem);
            }
            else if (Input.GetMouseButtonUp(0) && _selectableItem != null)
            {
                if (OnMouseButtonUp != null) OnMouseButtonUp(_selectableItem);
                _selectableItem.UnSelect();
                _selectableItem = null;
            }
        }
    }
}
