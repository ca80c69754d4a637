/*
 * Transitions for roots that animate themselves: the root is asked to AnimateIn or AnimateOut and
 * the transition finishes when the root calls back. A root that isn't ISelfAnimatible finishes at
 * once.
 */
using System;
using UnityEngine.SceneManagement;

namespace Hive
{
    public interface ISelfAnimatible
    {
        void AnimateIn(Action onCompleted);
        void AnimateOut(Action onCompleted);
    }

    public class SelfAnimatibleInTransition : SceneTransition
    {
        public SelfAnimatibleInTransition(string sceneName, object data = null)
            : base(sceneName, data, null, null, true)
        {
        }

        public override void Update()
        {
            base.Update();

            // The base Update binds the root only once the loading scene is loaded, so the in
            // transition waits for it; leaving Loading makes the rest run once.
            if (State != TransitionState.Loading || _root == null)
                return;

            // Animation is set before AnimateIn, so a root that calls back at once sets Finished
            // and that value stays.
            State = TransitionState.Animation;
            var root = _root as ISelfAnimatible;

            if (root == null)
                State = TransitionState.Finished;
            else
                root.AnimateIn(() => State = TransitionState.Finished);
        }
    }

    public class SelfAnimatibleOutTransition : SceneTransition
    {
        public SelfAnimatibleOutTransition(Scene scene, SceneLoadedHandler onCompleted = null)
            : base(scene, onCompleted, null, true)
        {
        }

        public override void Update()
        {
            base.Update();

            // The out transition got its scene and root in its constructor, so it acts on its
            // first Update; with no root, or one that isn't ISelfAnimatible, it finishes at once.
            if (State != TransitionState.Loading)
                return;

            State = TransitionState.Animation;
            var root = _root as ISelfAnimatible;

            if (root == null)
                State = TransitionState.Finished;
            else
                root.AnimateOut(() => State = TransitionState.Finished);
        }
    }
}
