/*
 * Exposes a System.Timers timer through the Xamarin.Forms dependency service. start creates and
 * starts a timer whose ticks raise timerTick, and stop unhooks and disposes it.
 */
using System;
using System.Timers;
using RendaTia.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(CTimer))]
namespace RendaTia.Droid
{
    public class CTimer : ICTimer
    {
        public CTimer()
        {
        }

        Timer timer;

        public void start(double intervalInMs)
        {
            timer = new Timer();
            timer.Interval = intervalInMs;
            timer.Elapsed += t_Elapsed;
            timer.Start();
        }

        public event System.Action timerTick;

        /// <summary>
        /// Elapsed is raised on a thread-pool thread, so timerTick subscribers run off the UI
        /// thread.
        /// </summary>
        protected void t_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (timerTick != null)
                timerTick();
        }

        public void stop()
        {
            if (timer != null)
            {
                timer.Elapsed -= t_Elapsed;
                timer.Close();
                timer.Dispose();
                timer = null;
            }
        }

    }
}
