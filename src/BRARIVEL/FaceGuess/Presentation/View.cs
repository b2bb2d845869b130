/*
 * Shows and hides a UI panel by running every attached UIAnimation together and tracking a panel
 * state. Show and Hide first stop pending coroutines and complete any running tweens. They then
 * activate the object, mark it Animating and launch each animation, and a coroutine sets the final
 * state after _duration. Hiding also polls the animations each frame and deactivates the object
 * once none reports Animating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BRARIVEL.FaceGuess.Presentation
{
    public class View : MonoBehaviour
    {
	
		public enum ViewState
        {
			Undefined,
			Visible,
			Invisible,
			Animating
		}

        /// <summary>
        /// Starts as Undefined, so the first Show or Hide always runs.
        /// </summary>
        private ViewState _state;
        [SerializeField] private List<UIAnimation> _animations = new List<UIAnimation>();
        [SerializeField] private float _duration = 0.3f;

        public ViewState State {
			get {
				return _state;
			}
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		 void Awake()
        {
			// Prepare runs once here, before any Show or Hide, so move animations record their
			// resting position.
			foreach (var ele in _animations) {
                ele.Prepare();
            }
        }

        /// <summary>
        /// Collects the elements in the game object
        /// </summary>
		public void CollectElements()
        {
            UIAnimation[] animations = GetComponents<UIAnimation>();
            _animations = new List<UIAnimation>(animations);
        }

        /// <summary>
        /// Views this instance.
        /// </summary>
        public virtual void Show()
        {
            if (_state == ViewState.Visible)
            {
                // If its in the same state, do nothing
                return;
            }

            // Stopping coroutines here keeps a pending SetActiveOnFinish from an earlier Hide from
            // deactivating the panel partway through this show.
            PrepareToAnimate();

            // Coroutines can't start on an inactive object, so it is activated first; Hide does
            // the same for that reason.
            gameObject.SetActive(true);
            _state = ViewState.Animating;

            // Perform every single animation in this game object
            foreach (var ele in _animations)
            {
                ele.LaunchShowAnimation(_duration);
            }

            StartCoroutine(ViewStateUpdate(ViewState.Visible));
        }

		/// <summary>
		/// Undefined and Animating both count as visible; only a finished hide returns false.
		/// </summary>
		public bool isVisible() {
			return State != ViewState.Invisible;
		}

        /// <summary>
        /// Hide this instance.
        /// </summary>
        public virtual void Hide(bool force = false)
        {
            if (_state == ViewState.Invisible)
            {
                // If its in the same state, do nothing
                return;
            }
			
            PrepareToAnimate();

            gameObject.SetActive(true);
            _state = ViewState.Animating;

            // Perform every single animation in this game object
            foreach (var ele in _animations)
            {
                // force passes zero-length tweens so the elements snap, but the state still turns
                // Invisible only after _duration.
                ele.LaunchHideAnimation(force ? 0 : _duration);
            }

            StartCoroutine(ViewStateUpdate(ViewState.Invisible));
            StartCoroutine(SetActiveOnFinish(false));
        }

        private void PrepareToAnimate()
        {
            StopAllCoroutines();

            foreach (var animation in _animations)
            {
                animation.Kill();
            }
        }

        private IEnumerator ViewStateUpdate(ViewState viewState)
        {
            // Waits the fixed duration rather than for the tweens; a later Show or Hide stops this
            // before it sets the state.
            yield return new WaitForSeconds(_duration);

            _state = viewState;

        }

        private IEnumerator SetActiveOnFinish(bool active)
        {
            while (true)
            {
                yield return null;

                bool done = true;
                foreach (var animation in _animations)
                {
                    if (animation.State == UIAnimationState.Animating)
                    {
                        done = false;
                        break;
                    }
                }

                if (done)
                {
                    gameObject.SetActive(active);
                    break;
                }
            }
        }

        private IEnumerator DelayedNextAnimation(float delay, bool hide)
        {
            yield return new WaitForSeconds(delay);
            if (hide)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }
    }
}
