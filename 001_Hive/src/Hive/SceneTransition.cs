/*
 * Base of the scene transitions that SceneManager runs. A transition is bound to a scene (by name
 * while it loads, or directly) and to that scene's RootObject, found as soon as the scene is
 * loaded. OnLoaded, raised by SceneManager after the rename, hands the root the transition's data.
 * Subclasses move State to Finished, and SceneManager then calls OnCompleted, raising Completed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Hive
{
    public abstract class SceneTransition
    {
        public enum TransitionState
        {
            Loading,
            Animation,
            Finished,
        }

        protected RootObject _root;
        protected Scene _scene;

        private object _data;
        private string _sfx;

        public TransitionState State { get; set; }
        public bool Started { get; set; }
        public string SceneName { get; set; }
        public AsyncOperation LoadingOperation { get; set; }
        public bool SceneRenamed { get; set; }
        public bool DisableTouch { get; private set; }

        public Scene Scene { get { return _scene; } }
        public RootObject Root { get { return _root; } }

        public event SceneLoadedHandler Completed;

        protected SceneTransition()
        {
        }

        protected SceneTransition(string sceneName, object data, SceneLoadedHandler onCompleted, string sfx, bool disableTouch)
        {
            SceneName = sceneName;
            _data = data;
            _sfx = sfx;
            DisableTouch = disableTouch;
            if (onCompleted != null)
                Completed += onCompleted;
        }

        protected SceneTransition(Scene scene, SceneLoadedHandler onCompleted, string sfx, bool disableTouch)
            : this(scene.name, null, onCompleted, sfx, disableTouch)
        {
            BindScene(scene);
            BindRootComponent(scene.GetRootComponent<RootObject>());
        }

        public void BindScene(Scene scene)
        {
            _scene = scene;
        }

        public void BindRootComponent(RootObject root)
        {
            _root = root;
        }

        public void OnLoaded(Scene scene)
        {
            BindRootComponent(scene.GetRootComponent<RootObject>());

            if (_root != null)
            {
                _root.OnLoaded(_data);
                _root.TryRiseOnDataLoaded();
            }
        }

        public void OnCompleted(Scene scene)
        {
            if (Completed != null)
                Completed(scene);
        }

        public virtual void Update()
        {
            if (!Started)
            {
                Started = true;

                if (!string.IsNullOrEmpty(_sfx))
                    SoundManager.Instance.PlaySfx(_sfx);
            }

            // A loading scene is found by its name until SceneManager renames it, and its root as
            // soon as it is loaded, so the root can start animating before it gets its data.
            if (LoadingOperation != null && !SceneRenamed)
            {
                _scene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(SceneName);

                if (_root == null && _scene.isLoaded)
                    BindRootComponent(_scene.GetRootComponent<RootObject>());
            }
        }
    }
}
