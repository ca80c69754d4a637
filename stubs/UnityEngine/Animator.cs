/* Stands in for Unity's Animator: it remembers the state it was told to play; no clip runs. */
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /* Name of the state last passed to Play (null before any). */
        public string playingState { get; private set; }

        public void Play(string stateName) { playingState = stateName; }
    }
}
