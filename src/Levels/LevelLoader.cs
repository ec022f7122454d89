/*
 * Scene-loading singleton that plays a transition animation before switching scenes. Awake keeps
 * the first instance and destroys later copies. StartGame, ResetLevel and NextLevel all start the
 * LoadScene coroutine. NextLevel loads "Menu" directly, with no transition, once the next index
 * passes maxLevels. LoadScene loads in the background but holds activation until both a minimum
 * time has passed and loading is almost done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Levels
{
    public class LevelLoader : MonoBehaviour
    {
        public static LevelLoader Instance { get; private set; }

        [SerializeField] private Animator transition;
        [SerializeField] private float timeToLoadScene = 1f;
        [SerializeField] private int startAtLevel = 1;
        [SerializeField] private int maxLevels = 4;

        /// <summary>
        /// Set to -1 when no reset is pending. ResetLevel stores the build index here, and
        /// LoadScene clears it when activation is allowed, so repeated reset calls during one load
        /// are ignored.
        /// </summary>
        private int _currentScene = -1;

        private readonly int _change = Animator.StringToHash("change");

        private void Awake()
        {
            if(Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }
            Instance = this;
        }

        public void StartGame()
        {
            StartCoroutine(LoadScene(startAtLevel));
        }

        public void ResetLevel()
        {
            if(_currentScene != -1)
                return;
        
            _currentScene = SceneManager.GetActiveScene().buildIndex;
            StartCoroutine(LoadScene(_currentScene));
        }

        public void NextLevel()
        {
            var nextScene = SceneManager.GetActiveScene().buildIndex + 1;
            // Example: with maxLevels 4, finishing build index 4 gives 5, so the menu loads
            // instead.
            if (nextScene > maxLevels)
            {
                SceneManager.LoadScene("Menu");
                return;
            }
            StartCoroutine(LoadScene(nextScene));
        }

        private IEnumerator LoadScene(int index)
        {
            AsyncOperation loadScene = SceneManager.LoadSceneAsync(index);
            // While activation is held, Unity stops the reported progress at 0.9, which is why the
            // check below uses .89.
            loadScene.allowSceneActivation = false;

            var timer = 0f;

            if (transition)
            {
                transition.SetBool(_change, true);
            }
            
            while (!loadScene.isDone)
            {
                // Example: with timeToLoadScene 1, the new scene activates after at least about
                // one second, however fast the load is.
                if (timer >= timeToLoadScene && loadScene.progress >= .89f)
                {
                    _currentScene = -1;
                    loadScene.allowSceneActivation = true;
                }

                timer += Time.deltaTime;

                yield return null;
            }
        }

        public void ExitGame()
        {
            Application.Quit();
        }
    }
}
