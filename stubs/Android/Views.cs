// Stand-in for the Android.Views and Android.Widget types of Mono.Android that the app calls:
// views keep their children, parent, tag, visibility and listeners; touch and drag events are
// dispatched to the listeners; the layout inflater builds the app's own layout files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;

namespace Android.Views
{
	public interface IViewParent
	{
	}

	public enum ViewStates
	{
		Visible = 0,
		Gone = 8
	}

	[Flags]
	public enum GravityFlags
	{
		Center = 17
	}

	public enum MotionEventActions
	{
		Down = 0
	}

	public enum DragAction
	{
		Started = 1,
		Drop = 3,
		Ended = 4,
		Entered = 5,
		Exited = 6
	}

	public class MotionEvent : Java.Lang.Object
	{
		public MotionEventActions Action { get; private set; }

		/// <summary>
		/// Only the action is kept; the coordinates, times and meta state are dropped, unlike
		/// Android's MotionEvent, which holds them all.
		/// </summary>
		public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
		{
			return new MotionEvent { Action = action };
		}
	}

	/// <summary>
	/// A drag event carries the local state and clip data of the drag that StartDrag began.
	/// </summary>
	public class DragEvent : Java.Lang.Object
	{
		internal static Java.Lang.Object CurrentLocalState;
		internal static ClipData CurrentClipData;

		public DragEvent(DragAction action)
		{
			Action = action;
			LocalState = CurrentLocalState;
			ClipData = CurrentClipData;
		}

		public DragAction Action { get; }
		public Java.Lang.Object LocalState { get; }
		public ClipData ClipData { get; }
	}

	public class View : Java.Lang.Object
	{
		IOnDragListener dragListener;
		IOnTouchListener touchListener;

		public View(Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		public Resources Resources
		{
			get { return Context.Resources; }
		}

		public int Id { get; set; }
		public Java.Lang.Object Tag { get; set; }
		public ViewStates Visibility { get; set; }
		public string ContentDescription { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public IViewParent Parent { get; internal set; }
		public Drawable Background { get; private set; }

		public event EventHandler Click;
		public event EventHandler<DragEventArgs> Drag;

		public void SetBackgroundDrawable(Drawable drawable)
		{
			Background = drawable;
		}

		public void SetBackgroundColor(Color color)
		{
			Background = new ColorDrawable(color);
		}

		public void SetBackgroundResource(int resid)
		{
			Background = Resources.GetDrawable(resid);
		}

		/// <summary>
		/// Padding is ignored in this stub, while Android stores it on the view.
		/// </summary>
		public void SetPadding(int left, int top, int right, int bottom)
		{
		}

		public virtual View FindViewById(int id)
		{
			return Id == id ? this : null;
		}

		public void SetOnDragListener(IOnDragListener listener)
		{
			dragListener = listener;
		}

		public void SetOnTouchListener(IOnTouchListener listener)
		{
			touchListener = listener;
		}

		public bool PerformClick()
		{
			var handler = Click;
			if (handler == null)
			{
				return false;
			}
			handler(this, EventArgs.Empty);
			return true;
		}

		/// <summary>
		/// Only the touch listener is asked here; Android also passes the event to the view's own
		/// OnTouchEvent when no listener consumes it.
		/// </summary>
		public bool DispatchTouchEvent(MotionEvent e)
		{
			return touchListener != null && touchListener.OnTouch(this, e);
		}

		public bool DispatchDragEvent(DragEvent e)
		{
			if (dragListener != null)
			{
				return dragListener.OnDrag(this, e);
			}
			var args = new DragEventArgs(e);
			Drag?.Invoke(this, args);
			return args.Handled;
		}

		/// <summary>
		/// This stub only records the clip data and local state for later DragEvents and returns
		/// true; Android also sends a drag-started event to the views, which here comes only from
		/// calling DispatchDragEvent.
		/// </summary>
		public bool StartDrag(ClipData data, DragShadowBuilder shadowBuilder, Java.Lang.Object myLocalState, int flags)
		{
			DragEvent.CurrentClipData = data;
			DragEvent.CurrentLocalState = myLocalState;
			return true;
		}

		public interface IOnDragListener
		{
			bool OnDrag(View v, DragEvent e);
		}

		public interface IOnTouchListener
		{
			bool OnTouch(View v, MotionEvent e);
		}

		public class DragShadowBuilder : Java.Lang.Object
		{
			public DragShadowBuilder(View view)
			{
			}
		}

		public class DragEventArgs : EventArgs
		{
			public DragEventArgs(DragEvent e)
			{
				Event = e;
			}

			public DragEvent Event { get; }
			public bool Handled { get; set; }
		}
	}

	public class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public int ChildCount
		{
			get { return children.Count; }
		}

		public View GetChildAt(int index)
		{
			return index >= 0 && index < children.Count ? children[index] : null;
		}

		public void AddView(View child)
		{
			if (child.Parent != null)
			{
				throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			}
			children.Add(child);
			child.Parent = this;
		}

		public void RemoveView(View view)
		{
			if (children.Remove(view))
			{
				view.Parent = null;
			}
		}

		public override View FindViewById(int id)
		{
			var found = base.FindViewById(id);
			for (int i = 0; found == null && i < children.Count; i++)
			{
				found = children[i].FindViewById(id);
			}
			return found;
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}
	}

	/// <summary>
	/// Builds the views of the app's layout file Resources/layout/(name).axml, beside the app.
	/// </summary>
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		readonly Context context;

		internal LayoutInflater(Context context)
		{
			this.context = context;
		}

		public View Inflate(int resource, ViewGroup root)
		{
			string name = Resources.GetName("layout", resource);
			var view = Build(XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".axml")).Root);
			if (root == null)
			{
				return view;
			}
			root.AddView(view);
			return root;
		}

		/// <summary>
		/// Reads just android:id and android:orientation and drops every other attribute, whereas
		/// Android's inflater applies all of them.
		/// </summary>
		View Build(XElement element)
		{
			var type = typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName) ?? typeof(View).Assembly.GetType("Android.Views." + element.Name.LocalName);
			var view = (View)Activator.CreateInstance(type, context);
			var id = (string)element.Attribute(android + "id");
			if (id != null)
			{
				view.Id = context.Resources.GetIdentifier(id.Substring(id.IndexOf('/') + 1), "id", null);
			}
			if ((string)element.Attribute(android + "orientation") == "vertical")
			{
				((LinearLayout)view).Orientation = Orientation.Vertical;
			}
			foreach (var child in element.Elements())
			{
				((ViewGroup)view).AddView(Build(child));
			}
			return view;
		}
	}
}

namespace Android.Widget
{
	using Android.Views;

	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}

		public Orientation Orientation { get; set; }
		public GravityFlags Gravity { get; private set; }

		public void SetGravity(GravityFlags gravity)
		{
			Gravity = gravity;
		}

		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public LayoutParams(int width, int height, float weight) : base(width, height)
			{
				Weight = weight;
			}

			public float Weight { get; set; }
		}
	}

	public class TextView : View
	{
		public TextView(Context context) : base(context)
		{
		}

		public string Text { get; private set; }
		public GravityFlags Gravity { get; set; }
		public Color TextColor { get; private set; }

		public void SetText(string text, BufferType type)
		{
			Text = text;
		}

		public void SetTextColor(Color color)
		{
			TextColor = color;
		}

		public enum BufferType
		{
			Normal
		}
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context)
		{
		}
	}

	public class ProgressBar : View
	{
		public ProgressBar(Context context) : base(context)
		{
		}

		public int Progress { get; set; }
	}
}
