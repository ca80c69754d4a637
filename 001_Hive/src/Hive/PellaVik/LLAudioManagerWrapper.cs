/*
 * Mutes the game's music and effects for an ad and gives them back as they were before.
 */
namespace Hive.PellaVik
{
    public class LLAudioManagerWrapper : ILLAudioManager
    {
        private bool _muted;
        private bool _musicMuted;
        private bool _sfxMuted;

        public void Mute()
        {
            if (_muted)
                return;

            _muted = true;
            _musicMuted = SoundManager.Instance.MuteMusic;
            _sfxMuted = SoundManager.Instance.MuteSfx;
            SoundManager.Instance.MuteMusic = true;
            SoundManager.Instance.MuteSfx = true;
        }

        public void UnMute()
        {
            if (!_muted)
                return;

            _muted = false;
            SoundManager.Instance.MuteMusic = _musicMuted;
            SoundManager.Instance.MuteSfx = _sfxMuted;
        }
    }
}
