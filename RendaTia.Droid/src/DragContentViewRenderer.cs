/*
 * Renders a drag-and-drop matching exercise on Android, in which source buttons are dragged onto
 * destination rows and the pairings are tracked and scored. On first attach the element's
 * SetSourceContents and SetDestinationContents actions are wired to build the rows, and its
 * CheckResult action to scoring. A touch listener starts each drag with the source button itself
 * as local state. A drag listener on the main layout and on each free destination row moves that
 * button between rows, swaps placeholder views and updates SourceDestinationList through
 * OnContentMatch or OnContentMisMatch. IsMatchComplete reports when every source is placed, and
 * CheckResult colours placed buttons and reports whether every pairing is right.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using System;
using SQLitecross.SQLFunctions;
using Java.Lang;
using RendaTia.Droid;
using Xamarin.Forms;
using Android.Graphics.Drawables;
using Xamarin.Forms.Platform.Android;
using Java.Util;
using Android.Content.Res;
using System.Collections.Generic;
using System.Linq;
using View = Android.Views.View;
using Button = Android.Widget.Button;
using String = System.String;

[assembly: ExportRenderer(typeof(RendaTia.DragContentView), typeof(DragContentViewRenderer))]
namespace RendaTia.Droid
{
    public class DragContentViewRenderer : ViewRenderer<StackLayout, ViewGroup>
    {
        ViewGroup ContentView;

        LinearLayout SourceContainer;

        /// <summary>
        /// These are static because the nested drag listener and the static match methods use them
        /// without a renderer instance. Every renderer shares them, and each new first attach
        /// replaces them.
        /// </summary>
        static LinearLayout DestinationContainer;


        static DragContentView _dragContentView = null;

        /// <summary>
        /// Holds one entry per source item, in the order SetSourceContents added them. Destination
        /// stays empty while that source is not on a destination row.
        /// </summary>
        static List<SourceDestination> SourceDestinationList;

        
        /// <summary>
        /// In order: the default source button, the hidden source twin, the default destination
        /// button, and the destination button under a hovering drag.
        /// </summary>
        static Android.Graphics.Drawables.Drawable shape1;
        static Android.Graphics.Drawables.Drawable shape2;
        static Android.Graphics.Drawables.Drawable shape3;
        static Android.Graphics.Drawables.Drawable shape4;

        protected override void OnElementChanged(ElementChangedEventArgs<StackLayout> e)
        {
            // Setup runs only on first attach. The element can reach the three content methods
            // only after they are bound here.
            if (e.OldElement == null)
            {
                shape1 = Resources.GetDrawable(Resource.Drawable.custom_button_source_layout);
                shape2 = Resources.GetDrawable(Resource.Drawable.custom_button_source_textview_layout);
                shape3 = Resources.GetDrawable(Resource.Drawable.custom_button_dest_layout);
                shape4 = Resources.GetDrawable(Resource.Drawable.custom_button_dest_onhover_layout);


                // Recreated here, so a newly attached renderer starts with an empty pairing list.
                SourceDestinationList = new System.Collections.Generic.List<SourceDestination>();

                _dragContentView = (DragContentView)this.Element;

                _dragContentView.SetSourceContents += new System.Action(SetSourceContents);
                _dragContentView.SetDestinationContents += new System.Action(SetDestinationContents);
                _dragContentView.CheckResult += new System.Action(CheckResult);

                var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
                // Control is still null here, so Inflate returns the layout's own root instead of
                // attaching it, and SetNativeControl below makes that root the native view.
                ViewGroup layout = (ViewGroup)inflater.Inflate(Resource.Layout.DragContentControlLayout, Control);

                // The drag listener uses this tag to tell a drop on open space, which sends a
                // source back home, from a drop on a destination row.
                layout.Tag = "maincontainer";

                SourceContainer = (LinearLayout)layout.FindViewById(Resource.Id.sourcecontent);
                DestinationContainer = (LinearLayout)layout.FindViewById(Resource.Id.destinationcontent);

                layout.SetOnDragListener(new customDrag());
                base.SetNativeControl(layout);

            }
        }

        /// <summary>
        /// Each call appends rows and list entries without clearing earlier ones, so call it once
        /// per content set.
        /// </summary>
        public void SetSourceContents()
        {
            try
            {
                foreach (var l_content in _dragContentView.SourceContents)
                {
                    // Each row holds the draggable button and a hidden gray twin with the same
                    // text. The twin is shown while the real button sits on a destination row.
                    var TextLayout = new LinearLayout(Context);
                    TextLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1);
                    TextLayout.SetGravity(GravityFlags.Center);
                    TextLayout.SetPadding(0, 0, 5, 0);

                    var btnsource = new Button(Context);
                    btnsource.SetText(l_content.from_text, TextView.BufferType.Normal);
                    btnsource.LayoutParameters = new ViewGroup.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                    btnsource.SetOnTouchListener(new customTouch());
                    btnsource.SetTextColor(Android.Graphics.Color.White);
                    btnsource.Gravity = GravityFlags.Center;
                    btnsource.SetBackgroundDrawable( shape1);

                    // The tag's sourceView is this row, the button's home. The drag listener uses
                    // it to put the button back and to find the twin.
                    var sourcetag = new CustomObject( "sourceContext", TextLayout, l_content.id);
                    btnsource.Tag = sourcetag;

                    var btnsource2 = new Button(Context);
                    btnsource2.SetText(l_content.from_text, TextView.BufferType.Normal);
                    btnsource2.LayoutParameters = new ViewGroup.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

                    var sourceviewtag = new CustomObject( "sourceviewContext", TextLayout, l_content.id);
                    btnsource2.Tag = sourceviewtag;

                    btnsource2.Visibility = ViewStates.Gone;
                    btnsource2.SetBackgroundColor(Android.Graphics.Color.Transparent);
                    btnsource2.SetTextColor(Android.Graphics.Color.Gray);
                    btnsource2.Gravity = GravityFlags.Center;
                    btnsource2.SetBackgroundDrawable( shape2);


                    TextLayout.AddView(btnsource);
                    TextLayout.AddView(btnsource2);
                    SourceContainer.AddView(TextLayout);

                    // The entry is added after the row's views are built, so an exception while
                    // building a row leaves no entry for it.
                    SourceDestinationList.Add(new SourceDestination() { Source = l_content.id, Destination = string.Empty, });
                }
            }
            catch (System.Exception ex)
            {

            }
        }

       

        /// <summary>
        /// Points source at destination and takes destination away from any other entry. Example:
        /// with A on "2" and B unplaced, dropping B on "2" clears A's entry and sets B's to "2", so
        /// no two entries hold the same destination.
        /// </summary>
        static void OnContentMatch(string source, string destination)
        {
            try
            {
                foreach (var item in SourceDestinationList)
                {
                    if (item.Source != source && item.Destination == destination)
                    {
                        item.Destination = String.Empty;
                    }
                    else if (item.Source == source)
                    {
                        item.Destination = destination;
                    }
                }

                IsMatchComplete();

            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Clears only the moved source's entry. destination is not used in the match.
        /// </summary>
        static void OnContentMisMatch(string source, string destination)
        {
            try
            {
                foreach (var item in SourceDestinationList)
                {
                    if (item.Source == source)
                    {
                        item.Destination = String.Empty;
                    }
                }

                IsMatchComplete();
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Rows are appended on each call. Each row gets its own drag listener and the
        /// "destcontainer" tag, and its button's SourceId is the destination item's id, which
        /// CheckResult compares with the dropped source's id.
        /// </summary>
        public void SetDestinationContents()
        {
            try
            {
                foreach (var l_content in _dragContentView.DestinationContents)
                {
                    var TextLayout = new LinearLayout(Context);
                    TextLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 1);
                    // Layout heights are in pixels, so 20 here is 20 pixels, not dp.
                    TextLayout.LayoutParameters.Height = 20;
                    TextLayout.SetGravity(GravityFlags.Center);
                    TextLayout.SetPadding(5, 0, 0, 0);
                    TextLayout.SetOnDragListener(new customDrag());
                    TextLayout.Tag = "destcontainer";

                    var btndestination = new Button(Context);
                    btndestination.SetText(l_content.to_text, TextView.BufferType.Normal);
                    btndestination.LayoutParameters = new ViewGroup.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                    btndestination.Gravity = GravityFlags.Center;
                    btndestination.SetBackgroundDrawable(shape3);
                    btndestination.SetTextColor(Android.Graphics.Color.Gray);

                    var destinationtag = new CustomObject("destcontext", TextLayout, l_content.id);
                    btndestination.Tag = destinationtag;
                    TextLayout.AddView(btndestination);
                    DestinationContainer.AddView(TextLayout);
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Example: three entries with two placed give cnt 1, so IsMatchComplete is false. An empty
        /// list gives cnt 0, so it is true.
        /// </summary>
        static void IsMatchComplete()
        {
            try
            {
                int cnt = SourceDestinationList.Where(F => F.Destination == String.Empty).Count();

                _dragContentView.IsMatchComplete = cnt > 0 ? false : true;
            }
            catch (System.Exception ex)
            {
            }
        }

       /// <summary>
       /// Colours each dropped source by comparing its id with its row's destination id. The
       /// overall result comes from SourceDestinationList, not from the views.
       /// </summary>
       public void CheckResult()
       {
            View viewsource = null;
            View viewdestination = null;


            // Each destination row holds its destination button, which is hidden once the row is
            // occupied, plus the source button dropped there, if any.
            for (int container = 0; container < DestinationContainer.ChildCount; container++)
            {
                LinearLayout layout = (LinearLayout)DestinationContainer.GetChildAt(container);
                viewsource = null;
                viewdestination = null;
                for (int child = 0; child < layout.ChildCount; child++)
                {
                    View childView = layout.GetChildAt(child);
                    if (((CustomObject)childView.Tag).tagString == "destcontext")
                    {
                        viewdestination = childView;
                    }
                    if (((CustomObject)childView.Tag).tagString == "sourceContext")
                    {
                        viewsource = childView;
                    }
                }

                // A slot with no dropped source has nothing to colour.
                if (viewsource == null)
                {
                    continue;
                }
                // Equal ids mean a correct pairing and get the _chk background. Any other pairing
                // gets _chk_no.
                if (((CustomObject)viewsource.Tag).SourceId == ((CustomObject)viewdestination.Tag).SourceId)
                {
                    viewsource.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.custom_button_source_chk));
                }
                else
                {
                    viewsource.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.custom_button_source_chk_no));
                }
            }


            // cnt counts entries whose Destination differs from their Source, and unplaced entries
            // with an empty Destination count too. Example: A on "A" and B unplaced give cnt 1, so
            // the result is false.
            int cnt = SourceDestinationList.Where(F => F.Source != F.Destination).Count();

            _dragContentView.setResult(cnt > 0 ? false : true);
       }


        /// <summary>
        /// Attached to the main layout and to each free destination row. Returning true for Started
        /// keeps the view in the drag, so it receives the later Entered, Exited and Drop events.
        /// </summary>
        private class customDrag : Java.Lang.Object, View.IOnDragListener
        {
            public bool OnDrag(View v, DragEvent e)
            {
                try
                {
                    switch (e.Action)
                    {
                        case DragAction.Started:
                            break;

                        // Every destination button is reset first, so only the row under the drag
                        // shows the hover drawable.
                        case DragAction.Entered:
                            for (int container = 0; container < DestinationContainer.ChildCount; container++)
                            {
                                LinearLayout layout = (LinearLayout)DestinationContainer.GetChildAt(container);
                                for (int child = 0; child < layout.ChildCount; child++)
                                {
                                    View childView = layout.GetChildAt(child);
                                    if (((CustomObject)childView.Tag).tagString == "destcontext")
                                    {
                                        childView.SetBackgroundDrawable(shape3);
                                    }
                                }
                            }

                            LinearLayout layout1 = (LinearLayout)v;

                            // Only destination rows get the hover drawable; entering the main
                            // layout just clears it.
                            if (System.Convert.ToString(layout1.Tag) == "destcontainer")
                            {
                                for (int child = 0; child < layout1.ChildCount; child++)
                                {
                                    View childView = layout1.GetChildAt(child);
                                    if (((CustomObject)childView.Tag).tagString == "destcontext")
                                    {
                                        childView.SetBackgroundDrawable(shape4);
                                    }
                                }
                            }
                            break;

                        // Leaving any listening view removes the hover drawable from all
                        // destination buttons.
                        case DragAction.Exited:
                            for (int container = 0; container < DestinationContainer.ChildCount; container++)
                            {
                                LinearLayout layout = (LinearLayout)DestinationContainer.GetChildAt(container);
                                for (int child = 0; child < layout.ChildCount; child++)
                                {
                                    View childView = layout.GetChildAt(child);
                                    if (((CustomObject)childView.Tag).tagString == "destcontext")
                                    {
                                        childView.SetBackgroundDrawable(shape3);
                                    }
                                }
                            }
                            break;

                        case DragAction.Drop:

                            var sour = string.Empty;
                            var dest = string.Empty;

                            // LocalState is the source button that the touch listener passed to
                            // StartDrag.
                            View view = (View)e.LocalState;
                            sour = ((CustomObject)view.Tag).SourceId;
                            var viewGroup = (ViewGroup)view.Parent;
                            // The button is detached from its home row or from a destination row.
                            // Every view carrying this listener is tagged either destcontainer or
                            // maincontainer, so one of the branches below adds the button back.
                            viewGroup.RemoveView(view);

                            LinearLayout layout2 = (LinearLayout)v;
                            if (System.Convert.ToString(layout2.Tag) == "destcontainer")
                            {
                                // If the button came from another destination row, that row is
                                // freed: its destination button is shown again and the listener is
                                // restored so it accepts drops.
                                var layoutView = (LinearLayout)((CustomObject)view.Tag).destView;
                                if (layoutView != null)
                                {
                                    for (int child = 0; child < layoutView.ChildCount; child++)
                                    {
                                        View childView = layoutView.GetChildAt(child);
                                        if (((CustomObject)childView.Tag).tagString == "destcontext")
                                        {
                                            childView.Visibility = ViewStates.Visible;
                                        }
                                    }
                                    layoutView.SetOnDragListener(new customDrag());
                                }

                                for (int child = 0; child < layout2.ChildCount; child++)
                                {
                                    View childView = layout2.GetChildAt(child);
                                    if (((CustomObject)childView.Tag).tagString == "sourceContext")
                                    {
                                        childView.Visibility = ViewStates.Visible;
                                        break;
                                    }
                                }

                                // Hiding the destination button and removing the listener mark the
                                // row as occupied, so it takes no drops until the source leaves.
                                // dest becomes this row's destination id.
                                for (int child = 0; child < layout2.ChildCount; child++)
                                {
                                    View childView = layout2.GetChildAt(child);
                                    if (((CustomObject)childView.Tag).tagString == "destcontext")
                                    {
                                        childView.Visibility = ViewStates.Gone;
                                        dest = ((CustomObject)childView.Tag).SourceId;
                                        layout2.SetOnDragListener(null);
                                    }
                                }

                                layout2.AddView(view);
                                var customeobj = (CustomObject)view.Tag;
                                customeobj.destView = layout2;


                                // While the button is away, its gray twin is shown in the home
                                // row.
                                var layout3 = (LinearLayout)((CustomObject)view.Tag).sourceView;
                                for (int child = 0; child < layout3.ChildCount; child++)
                                {
                                    View childView = layout3.GetChildAt(child);
                                    if (((CustomObject)childView.Tag).tagString == "sourceviewContext")
                                    {
                                        childView.Visibility = ViewStates.Visible;
                                    }
                                }

                                view.Visibility = ViewStates.Visible;
                                OnContentMatch(sour, dest);
                            }
                            else if (System.Convert.ToString(layout2.Tag) == "maincontainer")
                            {
                                // Drop on open space: the button returns to its home row, the row
                                // it held is freed, and its pairing is cleared.
                                var layoutView = (LinearLayout)((CustomObject)view.Tag).sourceView;
                                var layoutView2 = (LinearLayout)((CustomObject)view.Tag).destView;

                                if (layoutView2 != null)
                                {
                                    for (int child = 0; child < layoutView2.ChildCount; child++)
                                    {
                                        View childView = layoutView2.GetChildAt(child);
                                        if (((CustomObject)childView.Tag).tagString == "destcontext")
                                        {
                                            childView.Visibility = ViewStates.Visible;
                                            childView.SetBackgroundDrawable(shape3);
                                            dest = ((CustomObject)childView.Tag).SourceId;
                                        }
                                    }
                                    layoutView2.SetOnDragListener(new customDrag());
                                }

                                // The button is re-added after the twin, so the row's child order
                                // changes, but the twin becomes Gone and takes no space.
                                layoutView.AddView(view);
                                for (int child = 0; child < layoutView.ChildCount; child++)
                                {
                                    View childView = layoutView.GetChildAt(child);
                                    if (((CustomObject)childView.Tag).tagString == "sourceviewContext")
                                    {
                                        childView.Visibility = ViewStates.Gone;
                                    }
                                }

                                // destView is cleared after the list update, so the next drop
                                // treats the button as being at home.
                                OnContentMisMatch(sour, dest);
                                ((CustomObject)view.Tag).destView = null;
                            }

                            break;

                        case DragAction.Ended:
                            View view1 = (View)e.LocalState;
                            LinearLayout layout21 = (LinearLayout)v;

                            if (System.Convert.ToString(view1.Tag) == "destcontainer")
                            {
                                for (int child = 0; child < layout21.ChildCount; child++)
                                {
                                    View childView = layout21.GetChildAt(child);
                                    if (((CustomObject)childView.Tag).tagString == "destcontext")
                                    {
                                        childView.SetBackgroundDrawable(shape3);
                                    }
                                }
                            }
                            break;

                        default:
                            break;
                    }
                    // Every action reports true. An exception, such as a failed cast, reports
                    // false.
                    return true;
                }
                catch (System.Exception ex)
                {
                    return false;
                }
            }
        }

        private class customTouch : Java.Lang.Object, View.IOnTouchListener
        {
            public bool OnTouch(View view, MotionEvent motionEvent)
            {
                try
                {
                    if (motionEvent.Action == MotionEventActions.Down)
                    {
                        // The empty ClipData only satisfies StartDrag. The drop reads the button
                        // from local state, not from the clip.
                        ClipData data = ClipData.NewPlainText(string.Empty, string.Empty);
                        View.DragShadowBuilder shadowBuilder = new View.DragShadowBuilder(view);
                        // A flags value of 0 confines the drag to this app's window.
                        view.StartDrag(data, shadowBuilder, view, 0);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (System.Exception ex)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Derives from Java.Lang.Object so it can be set as a View.Tag. tagString names the role:
        /// "sourceContext" for a draggable source, "sourceviewContext" for its gray twin, and
        /// "destcontext" for a destination button.
        /// </summary>
        public class CustomObject : Java.Lang.Object
        {
            public CustomObject(string tag, View view, string sourceid)
            {
                tagString = tag;
                sourceView = view;
                SourceId = sourceid;
            }

            public string tagString;
            /// <summary>
            /// For source buttons and their twins this is the home row; for destination buttons it
            /// is their own row.
            /// </summary>
            public View sourceView;
            /// <summary>
            /// The destination row that now holds this source button, or null while the button is
            /// at home.
            /// </summary>
            public View destView;

            public string SourceId;
            public string DestId;
        }
    }
}
