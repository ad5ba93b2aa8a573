/*
 * A base for UI components. Subclasses look up their child objects once in FindObjects during
 * Awake, and redraw in UpdateLayout, which runs on each enable. Subclasses route property setters
 * through SetProperty so that an actual change to a value relays out the component immediately.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CustomUI
{
    /// <summary>
    /// Finds its objects on Awake and lays itself out on enable and whenever SetProperty changes a
    /// value while it is active.
    /// </summary>
    public class CustomUIBehaviour : UIBehaviour
    {
        private RectTransform m_RectTransform;

        public RectTransform rectTransform
        {
            get
            {
                // The lookup is cached. It is repeated only while the cached value is missing or
                // destroyed.
                if (!m_RectTransform)
                {
                    m_RectTransform = GetComponent<RectTransform>();
                }

                return m_RectTransform;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            FindObjects();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            UpdateLayout();
        }

        protected virtual void FindObjects()
        {
        }

        protected virtual void UpdateLayout()
        {
        }

        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            // Setting an equal value returns early and triggers no layout pass.
            if (EqualityComparer<T>.Default.Equals(currentValue, newValue))
            {
                return;
            }

            currentValue = newValue;

            // A change made while inactive is only stored; OnEnable lays it out later.
            if (IsActive())
            {
                UpdateLayout();
            }
        }
    }
}
