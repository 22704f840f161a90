/*
 * A ListView subclass with a parameterless event that outside code can fire on demand through
 * ChangeSource.
 */
using System;
using Xamarin.Forms;

namespace RendaTia
{
    public class CParallax : ListView
    {
        /// <summary>
        /// Null until a handler subscribes; ChangeSource checks for that before invoking it.
        /// </summary>
        public event Action OnSourceChange;
        public CParallax()
        {
        }

        /// <summary>
        /// Only raises OnSourceChange; a throwing handler is swallowed.
        /// </summary>
        public void ChangeSource()
        {
            try
            {
                if (OnSourceChange != null)
                {
                    OnSourceChange();
                }
            }
            catch (Exception ex)
            { }
        }
    }
}
