/*
 * Lets an Android view accept drag events. The constructor stores the view, and SetGesture
 * attaches the handler, so SetGesture must be called before a drag can reach the view.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;

namespace RendaTia.Droid
{
    public class BaseGesture<T> where T : View
    {
        public T dragControll;

        public string DestinationIdentifier = String.Empty;


        public BaseGesture(T control)
        {
            this.dragControll = control;
        }

        public void SetGesture()
        {
            this.dragControll.Drag += HandleDrag;
        }

        /// <summary>
        /// Setting Handled on Started keeps this view in the drag, so Android goes on to send it
        /// the later Drop and Ended events. Entered and Exited are left unhandled.
        /// </summary>
        void HandleDrag(object sender, View.DragEventArgs e)
        {
            DragEvent evt = e.Event;
            switch (evt.Action)
            {
                case DragAction.Started:
                    e.Handled = true;
                    break;

                case DragAction.Entered:
                case DragAction.Exited:
                    break;

                case DragAction.Drop:
                    e.Handled = true;
                    string propertyName = e.Event.ClipData.GetItemAt(0).Text;
                    break;

                case DragAction.Ended:
                    e.Handled = true;
                    break;


                default:
                    break;
            }
        }
    }
}
