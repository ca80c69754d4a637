/*
 * Audio control contract made only of Mute and UnMute.
 */
namespace Hive.PellaVik
{
    public interface ILLAudioManager
    {
        void Mute();

        void UnMute();
    }
}
