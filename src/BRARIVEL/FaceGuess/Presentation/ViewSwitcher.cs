using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BRARIVEL.FaceGuess.Presentation
{
    public class ViewSwitcher : MonoBehaviour
    {

        /// <summary>
        /// Set as soon as the change is applied, or after the delay when one is given.
        /// </summary>
        public string CurrentView { get; private set; }

        /// <summary>
        /// The default is an empty handler, so calling it without a subscriber cannot throw.
        /// </summary>
        public Action<string> OnViewChanging = (string newView) => { return; };      // Event which will be thrown when the new view is selected
        private List<View> _cachedViews = new List<View>();

        public delegate void OnFinish();

        /// <summary>
        /// Awake this instance.
        /// </summary>
        void Awake()
        {
            CollectViews();
            // Forced hides put every view into the hidden state at start, with no visible
            // animation.
            ForceAllToHideImmediately();
        }

        /// <summary>
        /// Forces all to hide immediately.
        /// </summary>
        void ForceAllToHideImmediately()
        {
            foreach (var ele in _cachedViews)
            {
                ele.Hide(true);
            }
        }

        /// <summary>
        /// Retreive every View element from this element's childrens
        /// </summary>
        void CollectViews()
        {
            // Only direct children are scanned, and they are cached once at Awake.
            foreach (Transform child in transform)
            {
                View view = child.GetComponent<View>();
                if (view != null)
                {
                    _cachedViews.Add(view);
                }
            }
        }

        /// <summary>
        /// Changes the view.
        /// </summary>
        /// <param name="desiredViewName">View name.</param>
        public void ChangeView(string desiredViewName, float delay = 0.0f, OnFinish onFinish = null)
        {
            if (delay > 0)
            {
                StartCoroutine(DelayedViewChange(desiredViewName, delay, onFinish));
            }
            else
            {
                ChangeViewInternal(desiredViewName, onFinish);
            }
            // Raised at once even for delayed changes, before the view actually switches.
            OnViewChanging(desiredViewName);
        }

        private void ChangeViewInternal(string viewName, OnFinish onFinish) {
            // Seek for all the views cached and enable / disable them depending on the desiredVieName
            foreach (var ele in _cachedViews)
            {
                // Views are matched by GameObject name, and an unknown name hides every active
                // view.
                if (ele.name.Equals(viewName))
                {
                    ele.Show();
                }
                else if (ele.gameObject.activeSelf)
                {
                    ele.Hide();
                }
            }
            CurrentView = viewName;
            StartCoroutine(CallEventOnFinish(onFinish));
        }

        private IEnumerator CallEventOnFinish(OnFinish onFinish)
        {
            while (true)
            {
                bool done = true;

                // This finishes once no active view is animating; a hidden view is deactivated when
                // its animations end.
                foreach (var ele in _cachedViews)
                {
                    if (ele.gameObject.activeSelf && ele.State == View.ViewState.Animating)
                    {
                        done = false;
                        break;
                    }
                }

                if (done)
                {
                    break;
                }

                // Any yielded value waits one frame.
                yield return true;
            }
            if (onFinish != null)
            {
                onFinish();
            }
        }

        private IEnumerator DelayedViewChange(string desiredViewName, float delay, OnFinish onFinish)
        {
            yield return new WaitForSeconds(delay);

            ChangeViewInternal(desiredViewName, onFinish);

        }
    }
}
