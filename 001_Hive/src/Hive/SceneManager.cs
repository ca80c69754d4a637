/*
 * Runs scene transitions frame by frame. Each Load, Unload, Show or Hide call registers a
 * SceneTransition, and Update advances every registered one. Once a transition reports Finished,
 * Update disables its root animator if requested, fires its completion callback and drops it.
 * Scenes loaded additively are renamed once after loading, and every scene unload triggers
 * Resources.UnloadUnusedAssets. While a transition that disables touch runs, the world camera
 * lets no touch events through. SwitchScene chains an out transition and an in transition through
 * Completed handlers to set their order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Hive
{
    [AddComponentMenu("Hive/Managers/Scene Manager")]
    [DisallowMultipleComponent]
    public class SceneManager : MonoBehaviour
    {
        public enum TransitionType
        {
            SameTime,
            Sequentially,
            LoadNewFirst,
        }

        private List<SceneTransition> _activeTransitions = new List<SceneTransition>();

        private static SceneManager _instance;
        public static SceneManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Game.InitSingleton<SceneManager>();
                }

                return _instance;
            }
        }

        #region Unity

        void Awake()
        {
            UnityEngine.SceneManagement.SceneManager.sceneUnloaded += OnSceneUnloaded;
        }

        void OnSceneUnloaded(UnityEngine.SceneManagement.Scene scene)
        {
            Resources.UnloadUnusedAssets();
        }

        void Update()
        {
            // The index advances only when nothing was removed, so RemoveAt doesn't skip the next
            // entry. Count is read again on every pass, so a transition added by a completion
            // callback is appended and updated in the same frame.
            for (int i = 0; i < _activeTransitions.Count; )
            {
                SceneTransition t = _activeTransitions[i];

                if (t.State == SceneTransition.TransitionState.Finished)
                {
                    if (t.Root != null && t.Root.Animator != null && t.Root.DisableAnimator)
                        t.Root.Animator.enabled = false;

                    // Runs before removal, which is where SwitchScene's chained LoadScene or
                    // UnloadScene registers the next transition.
                    t.OnCompleted(t.Scene);
                    _activeTransitions.RemoveAt(i);
                }
                else
                {
                    t.Update();

                    // Only transitions started by LoadScene have a LoadingOperation, and
                    // SceneRenamed makes the rename happen once.
                    if (t.LoadingOperation != null && !t.SceneRenamed && t.Scene.isLoaded)
                        RenameScene(t);

                    i++;
                }
            }

            Game.Instance.WorldCamera.eventMask = _activeTransitions.Exists(t => t.DisableTouch) ? 0 : -1;
        }

        /// <summary>
        /// Tries Name_01, Name_02 and so on until GetSceneByName finds no valid scene, so loading
        /// "Shop" twice gives "Shop_01" and "Shop_02". The loaded content is merged into a new
        /// empty scene of that name, the transition is rebound to it, and OnLoaded is raised with
        /// the new scene.
        /// </summary>
        void RenameScene(SceneTransition transition)
        {
            // MultipleScenes fix
            // Change scene's name, cause unnecessarily OnSceneUnloaded event
            // https://forum.unity3d.com/threads/single-scene-onsceneunloaded-event-fires-twice.459228/#post-2970953
            int idx = 0;
            string tempSceneName;
            UnityEngine.SceneManagement.Scene foundScene;
            do
            {
                idx++;
                tempSceneName = string.Format("{0}_{1:00}", transition.SceneName, idx);
                foundScene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(tempSceneName);
            }
            while (foundScene.IsValid());

            transition.SceneName = tempSceneName;

            UnityEngine.SceneManagement.Scene newScene = UnityEngine.SceneManagement.SceneManager.CreateScene(tempSceneName);
            UnityEngine.SceneManagement.SceneManager.MergeScenes(transition.Scene, newScene);
            transition.BindScene(newScene);

            transition.SceneRenamed = true;
            transition.OnLoaded(transition.Scene);
        }

        #endregion

        #region Transition Methods

        public void LoadScene(SceneTransition inTransition)
        {
            // An empty name returns before registration, so none of the transition's callbacks
            // ever run.
            if (string.IsNullOrEmpty(inTransition.SceneName))
            {
                Debug.LogError("Scene Manager: Trying to open a scene with empty name!");
                return;
            }

            _activeTransitions.Add(inTransition);

            inTransition.State = SceneTransition.TransitionState.Loading;
            inTransition.LoadingOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(inTransition.SceneName, LoadSceneMode.Additive);
        }

        public void UnloadScene(SceneTransition outTransition)
        {
            if (!outTransition.Scene.isLoaded)
            {
                Debug.LogErrorFormat("Scene Manager: Trying to unload not loaded scene ({0})!", outTransition.SceneName);
                return;
            }

            _activeTransitions.Add(outTransition);

            outTransition.Started = false;
            outTransition.State = SceneTransition.TransitionState.Loading;
            // The real unload waits until the out transition has finished.
            outTransition.Completed += (s) => { UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(outTransition.Scene); };
        }

        public void ShowScene(RootObject root, SceneTransition inTransition)
        {
            _activeTransitions.Add(inTransition);

            inTransition.Started = false;
            inTransition.State = SceneTransition.TransitionState.Loading;

            inTransition.BindRootComponent(root);
            // Activated at once so the in animation plays on a visible object. HideScene does the
            // reverse and deactivates only after its transition completes.
            root.gameObject.SetActive(true);
        }

        public void HideScene(RootObject root, SceneTransition outTransition)
        {
            _activeTransitions.Add(outTransition);

            outTransition.Started = false;
            outTransition.State = SceneTransition.TransitionState.Loading;
            outTransition.Completed += (s) => { root.gameObject.SetActive(false); };

            outTransition.BindRootComponent(root);
        }

        /// <summary>
        /// LoadNewFirst unloads the old scene only after the new one has finished its in
        /// transition. SameTime starts both at once. Sequentially loads the new scene only after
        /// the old one's out transition ends.
        /// </summary>
        public void SwitchScene(SceneTransition outTransition, SceneTransition inTransition, TransitionType type)
        {
            if (type == TransitionType.LoadNewFirst)
            {
                inTransition.Completed += (s) => { UnloadScene(outTransition); };
                LoadScene(inTransition);
            }
            else
            {
                UnloadScene(outTransition);

                if (type == TransitionType.SameTime)
                    LoadScene(inTransition);
                else
                    outTransition.Completed += (s) => { LoadScene(inTransition); };
            }
        }

        /// <summary>
        /// FindObjectsOfTypeAll also returns inactive screens, so hidden ones are unloaded too; prefabs
        /// and assets, which lie in no loaded scene, are skipped.
        /// </summary>
        public void UnloadAll<T>() where T : SceneScreen
        {
            T[] objects = Resources.FindObjectsOfTypeAll<T>();

            for (int i = 0; i < objects.Length; i++)
            {
                SceneScreen screen = objects[i];

                if (screen != null && screen.gameObject.scene.isLoaded)
                    UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(screen.gameObject.scene);
            }
        }
        #endregion
    }
}
