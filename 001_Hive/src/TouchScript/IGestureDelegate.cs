using TouchScript.Gestures;
using TouchScript.InputSources;

namespace TouchScript
{
    /// <summary>
    /// Interface for objects controlling gesture recognition logic.
    /// </summary>
    public interface IGestureDelegate
    {
        /// <summary>
        /// Called before <code>Gesture</code> received a <see cref="TouchPoint">touch</see> object in
        /// <code>TOUCHES_BEGAN</code> event.
        /// <code>Gesture</code> will not receive this touch if the method returns <c>false</c>.
        /// </summary>
        /// <param name="gesture"><code>Gesture</code> asking the question.</param>
        /// <param name="touch"><code>Touch</code> object which is about to be asked.</param>
        /// <returns><c>true</c> if gesture should handle this touch; otherwise, <c>false</c>.</returns>
        bool ShouldReceiveTouch(Gesture gesture, TouchPoint touch);

        /// <summary>
        /// Called before <code>Gesture</code> changes its state to <code>POSSIBLE</code>.
        /// <code>Gesture</code> will be cancelled if the method returns <c>false</c>.
        /// </summary>
        /// <param name="gesture"><code>Gesture</code> asking the question.</param>
        /// <returns><c>true</c> if the gesture should transition to <code>POSSIBLE</code> state; otherwise,
        /// <c>false</c>.</returns>
        bool ShouldBegin(Gesture gesture);

        /// <summary>
        /// Called before <code>Gesture</code> recognizes simultaneously with another <code>Gesture</code>.
        /// <code>Gesture</code> will not recognize if the method returns <c>false</c>.
        /// </summary>
        /// <param name="first"><code>Gesture</code> asking the question.</param>
        /// <param name="second">Other <code>Gesture</code> which is asking to recognize simultaneously.</param>
        /// <returns><c>true</c> if gestures should recognize simultaneously; otherwise, <c>false</c>.</returns>
        bool ShouldRecognizeSimultaneously(Gesture first, Gesture second);
    }
}
