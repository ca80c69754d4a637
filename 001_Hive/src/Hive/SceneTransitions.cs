/*
 * Concrete transitions whose Update runs once per frame from SceneManager and moves State from
 * Loading through Animation to Finished. The animated ones wait until a root is bound, play a
 * named Animator clip and then watch the root's IsHided flag to know when the clip has ended. That
 * flag must be changed elsewhere while the clip plays. The immediate one finishes as soon as its
 * scene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Hive
{
    public class AnimationInTransition : SceneTransition
    {
        protected string _clipName = "AnimationIn";

        public AnimationInTransition(string name, object data = null, string clipName = "AnimationIn", SceneLoadedHandler onCompleted = null, string sfx = null, bool disableTouch = true)
            : base(name, data, onCompleted, sfx, disableTouch)
        {
            _clipName = clipName;
        }

        public AnimationInTransition()
            : base()
        {
        }

        public override void Update()
        {
            base.Update();

            // The root is marked hidden before its clip starts, and the transition finishes once
            // IsHided turns false again. A missing Animator logs an error and sets Finished at
            // once, overwriting the Animation state just set.
            switch (State)
            {
                case TransitionState.Loading:
                    if (_root != null)
                    {
                        State = TransitionState.Animation;

                        _root.IsHided = true;

                        if (!string.IsNullOrEmpty(_clipName))
                        {
                            // The Animator is looked up on the root only when the field was left
                            // empty, and the result is stored back into it.
                            if (_root.Animator == null)
                                _root.Animator = _root.GetComponent<Animator>();

                            if (_root.Animator == null)
                            {
                                Debug.LogErrorFormat("Scene ({0}): Animator not found, but required for transition!", _root.name);
                                State = TransitionState.Finished;
                            }
                            else
                                _root.Animator.Play(_clipName);
                        }
                    }
                    break;
                case TransitionState.Animation:
                    if (!_root.IsHided)
                        State = TransitionState.Finished;
                    break;
            }
        }
    }

    public class AnimationOutTransition : SceneTransition
    {
        protected string _clipName = "AnimationOut";

        public AnimationOutTransition(Scene scene, string clipName = "AnimationOut", SceneLoadedHandler onCompleted = null, string sfx = null, bool disableTouch = true)
            : base(scene, onCompleted, sfx, disableTouch)
        {
            _clipName = clipName;
        }

        public AnimationOutTransition()
            : base()
        {
        }

        public override void Update()
        {
            base.Update();

            // Mirrors the in transition: IsHided is cleared when the clip starts, and the
            // transition finishes when it becomes true.
            switch (State)
            {
                case TransitionState.Loading:
                    if (_root != null)
                    {
                        if (!string.IsNullOrEmpty(_clipName))
                        {
                            if (_root.Animator == null)
                                _root.Animator = _root.GetComponent<Animator>();

                            if (_root.Animator == null)
                            {
                                Debug.LogErrorFormat("Doalog ({0}): Animator not found, but required for transition!", _root.name);
                                State = TransitionState.Finished;
                                // Leaves the switch so that the Finished state set above isn't
                                // overwritten by Animation.
                                break;
                            }
                            else
                                _root.Animator.Play(_clipName);
                        }

                        State = TransitionState.Animation;
                        _root.IsHided = false;
                    }
                    break;

                case TransitionState.Animation:
                    if (_root.IsHided)
                        State = TransitionState.Finished;
                    break;
            }
        }
    }

    public class ImmediateSceneTransition : SceneTransition
    {
        public ImmediateSceneTransition(string sceneName, object data = null, SceneLoadedHandler onCompleted = null, string sfx = null, bool disableTouch = true)
            : base(sceneName, data, onCompleted, sfx, disableTouch)
        {
        }

        public ImmediateSceneTransition(Scene scene, SceneLoadedHandler onCompleted = null, string sfx = null, bool disableTouch = true)
            : base(scene, onCompleted, sfx, disableTouch)
        {
        }

        public ImmediateSceneTransition()
            : base()
        {
        }

        public override void Update()
        {
            base.Update();

            // Depends only on the bound scene's load state. No clip is played and the root's
            // IsHided flag is left untouched.
            if (State == TransitionState.Loading && _scene.isLoaded)
                State = TransitionState.Finished;
        }
    }
}
