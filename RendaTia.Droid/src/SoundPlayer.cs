/*
 * Plays sounds through Android's MediaPlayer. Each PlaySound releases the previous player before a
 * new one is prepared synchronously and started. The time and IsMediaPlaying queries give 0 or
 * false whenever no player exists.
 */
using System;
using RendaTia.Droid;
using Android.Media;

[assembly: Xamarin.Forms.Dependency(typeof(SoundPlayer))]
namespace RendaTia.Droid
{
    /// <summary>
    /// Plays one file at a time; times are in milliseconds.
    /// </summary>
    public class SoundPlayer : IPlaySound
    {
        MediaPlayer _player;

        public void PlaySound(string filePath)
        {
            StopSound();
            _player = new MediaPlayer();
            _player.SetDataSource(filePath);
            _player.Prepare();
            _player.Start();
        }

        public void StopSound()
        {
            if (_player != null)
            {
                _player.Stop();
                _player.Release();
                // Clearing the field lets later queries and stops see that no player exists.
                _player = null;
            }
        }

        public double GetSoundTotalTime()
        {
            return _player == null ? 0 : _player.Duration;
        }

        public double GetSoundCurrentTime()
        {
            return _player == null ? 0 : _player.CurrentPosition;
        }

        public bool IsMediaPlaying()
        {
            return _player != null && _player.IsPlaying;
        }
    }
}
