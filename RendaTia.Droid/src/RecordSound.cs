/*
 * Records microphone audio to a file through the Xamarin.Forms dependency service. Start sets up a
 * fresh MediaRecorder and begins writing, and Stop ends the take and resets the recorder.
 */
using System;
using RendaTia.Droid;
using Android.Media;

[assembly: Xamarin.Forms.Dependency (typeof(RecordSound))]
namespace RendaTia.Droid
{
    public class RecordSound : IRecordSound
    {
        MediaRecorder _recorder;

        public void Start(string path)
        {
            try
            {
                if (_recorder != null)
                {
                    _recorder.Dispose();
                    _recorder = null;
                }
                _recorder = new MediaRecorder();
                // MediaRecorder needs this order: source, then output format, then encoder, then
                // output file, then Prepare and Start. Calling them out of order throws
                // IllegalStateException.
                _recorder.SetAudioSource(AudioSource.Mic);
                _recorder.SetOutputFormat(OutputFormat.Mpeg4);
                _recorder.SetAudioEncoder(AudioEncoder.AmrNb);
                if (!System.IO.File.Exists(path))
                    System.IO.File.Create(path).Dispose();

                _recorder.SetOutputFile(path);
                _recorder.Prepare();
                _recorder.Start();

            }
            catch (System.Exception ex)
            {
                // The caller learns that recording did not start.
                throw;
            }
        }


        public void Stop()
        {
            try
            {
                // Any exception is swallowed here, including the one raised when Start never
                // created a recorder, so Stop can be called at any time.
                _recorder.Stop();
                _recorder.Reset();
            }
            catch (System.Exception ex)
            {

            }
        }

    }
}
