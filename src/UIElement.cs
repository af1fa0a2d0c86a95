/*
 * Base class for UI components placed inside a UIWindow; subclasses override the empty refresh,
 * language and focus hooks.
 */
using UnityEngine;

namespace Politics
{
    public abstract class UIElement : MonoBehaviour
    {
        /// <summary>
        /// Not serialized: the owning window is assigned at runtime by Initialize, which then runs
        /// the start hook.
        /// </summary>
        [System.NonSerialized]
        internal UIWindow Window;
        [System.NonSerialized]
        protected bool RefreshStarted;

        internal void Initialize(UIWindow window)
        {
            Window = window;
            RefreshStart();
        }

        internal virtual void RefreshStart()
        {

        }

        internal virtual void Refresh()
        {

        }

        internal virtual void RefreshLanguage()
        {

        }

        internal virtual void Focus()
        {

        }

        internal virtual void Unfocus()
        {

        }

        /// <summary>
        /// Clears only RefreshStarted; Window stays assigned.
        /// </summary>
        internal void Reset()
        {
            RefreshStarted = false;
        }
    }
}
