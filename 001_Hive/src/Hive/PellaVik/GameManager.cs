/*
 * Game pause shared by several requesters: while any requester holds a pause the game's time stands
 * still (Time.timeScale 0), and it runs again when the last one lets go.
 */
using System.Collections.Generic;

namespace Hive.PellaVik
{
    public class GameManager : SingletonMonoBehaviour<GameManager>
    {
        private readonly List<object> _pausers = new List<object>();

        public bool IsGamePaused
        {
            get { return _pausers.Count > 0; }
        }

        public void PauseGame(bool pause, object sender)
        {
            if (!pause)
            {
                _pausers.Remove(sender);
            }
            else if (!_pausers.Contains(sender))
            {
                _pausers.Add(sender);
            }
            UnityEngine.Time.timeScale = IsGamePaused ? 0f : 1f;
        }
    }
}
