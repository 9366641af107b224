/*
 * Makes a UI widget act as a touchable object whose IsActive state ties together the widget, its
 * collider and the GameObject's active flag. The collider and widget are looked up lazily and
 * cached. When no collider exists, NGUITools.AddWidgetCollider adds one. A serialized GOID
 * identifies the object and is rebuilt from the GameObject whenever it is missing or has an empty
 * name.
 */
using System;
using InhumanTools;
using Utilities.GOID;
using Object = UnityEngine.Object;

namespace EscapeEngine
{
    using UnityEngine;

    [RequireComponent(typeof(UIWidget))]
    public class TouchTonnelObject : MonoBehaviour
    {
        private Collider _colliderComponent;
        
        private UIWidget _widgetComponent;
        
        /// <summary>
        /// Serialized but hidden in the inspector, so the identifier is saved with the object and
        /// cannot be edited there.
        /// </summary>
        [SerializeField, HideInInspector]
        private GOID _goid;

        public virtual Collider ColliderComponent
        {
            get
            {
                if (_colliderComponent == null)
                {
                    _colliderComponent = gameObject.GetComponent<Collider>();
                    if (_colliderComponent == null)
                    {
                        NGUITools.AddWidgetCollider(gameObject);
                        _colliderComponent = gameObject.GetComponent<Collider>();
                    }
                }
                return _colliderComponent;
            }
        }

        public UIWidget WidgetComponent
        {
            get
            {
                if (_widgetComponent == null)
                {
                    _widgetComponent = gameObject.GetComponent<UIWidget>();                    
                }
                return _widgetComponent;
            }
        }

        public GOID ID
        {
            get
            {
                if (_goid == null || string.IsNullOrEmpty(_goid.Name))
                {
                    _goid = new GOID(gameObject);
                }
                return _goid;
            }
        }

        public bool IsActive
        {
            get
            {
                // True only when all three are on. If any one of them is off, the object counts as
                // inactive.
                return WidgetComponent.enabled && ColliderComponent.enabled && gameObject.activeSelf;
            }
            set
            {
                // The guard compares against the combined state. Setting false on a partly enabled
                // object (widget on, collider off) changes nothing, so the widget stays enabled.
                // Setting true on it enables all three.
                if (IsActive != value)
                {
                    WidgetComponent.enabled = value;
                    ColliderComponent.enabled = value;
                    gameObject.SetActive(value);
                }
            }

        }

        public void ActivateObject()
        {
            this.IsActive = true;
        }

        public void DeactivateObject()
        {
            this.IsActive = false;
        }
    }
}
