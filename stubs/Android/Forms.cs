// Stand-in for Xamarin.Forms' Android platform: Forms.Init sets up Xamarin.Forms as on a device;
// LoadApplication shows the app, sends Appearing to the page shown after each push or pop, and
// makes the renderer registered for each element as it joins the app's tree. Nothing is drawn.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static Context Context { get; private set; }

		public static event EventHandler<ViewInitializedEventArgs> ViewInitialized;

		public static void Init(Context activity, Bundle bundle)
		{
			Context = activity;
			Device.PlatformServices = new AndroidPlatformServices();
			DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
		}

		internal static void SendViewInitialized(VisualElement element, global::Android.Views.View nativeView)
		{
			ViewInitialized?.Invoke(element, new ViewInitializedEventArgs { View = element, NativeView = nativeView });
		}

		class SystemResourcesProvider : ISystemResourcesProvider
		{
			public IResourceDictionary GetSystemResources()
			{
				// System resources are an empty dictionary here, where Android supplies its system
				// styles.
				return new ResourceDictionary();
			}
		}

		/// <summary>
		/// The main thread is whichever thread asks: actions run at once.
		/// </summary>
		class AndroidPlatformServices : IPlatformServices
		{
			public bool IsInvokeRequired => false;
			public string RuntimePlatform => Device.Android;
			public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
			/// <summary>
			/// Runs the action at once on the calling thread, where Xamarin.Forms posts it to the
			/// Android main thread.
			/// </summary>
			public void BeginInvokeOnMainThread(Action action) => action();
			public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
			/// <summary>
			/// Here tickers, hashes, streams, storage, opening URIs, timers and quitting all throw
			/// NotSupportedException, so Device.StartTimer fails; Xamarin.Forms on Android supports
			/// them.
			/// </summary>
			public Ticker CreateTicker() => throw new NotSupportedException();
			public string GetHash(string input) => throw new NotSupportedException();
			public string GetMD5Hash(string input) => throw new NotSupportedException();
			/// <summary>
			/// Every named size is 14 here, whatever the size or element type, unlike the
			/// platform's per-size values.
			/// </summary>
			public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
			public Color GetNamedColor(string name) => Color.Default;
			public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
			public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
			public void OpenUriAction(Uri uri) => throw new NotSupportedException();
			public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
			public void QuitApplication() => throw new NotSupportedException();
			/// <summary>
			/// Native sizes are an empty SizeRequest here, where Android measures the native view.
			/// </summary>
			public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
		}
	}

	public class ViewInitializedEventArgs : EventArgs
	{
		public VisualElement View { get; internal set; }
		public global::Android.Views.View NativeView { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
		{
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public interface IVisualElementRenderer
	{
		VisualElement Element { get; }
		global::Android.Views.View View { get; }
		void SetElement(VisualElement element);
	}

	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; }
		public TElement NewElement { get; }
	}

	public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
	{
		protected VisualElementRenderer() : base(Forms.Context)
		{
		}

		public TElement Element { get; private set; }

		VisualElement IVisualElementRenderer.Element => Element;

		public global::Android.Views.View View => this;

		public void SetElement(VisualElement element)
		{
			var oldElement = Element;
			Element = (TElement)element;
			OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
		{
		}
	}

	public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
	{
		public TNativeView Control { get; private set; }

		protected void SetNativeControl(TNativeView control)
		{
			if (Control != null)
			{
				RemoveView(Control);
			}
			Control = control;
			AddView(control);
		}
	}

	public class PageRenderer : VisualElementRenderer<Page>
	{
	}

	public static class Platform
	{
		static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();

		public static IVisualElementRenderer GetRenderer(VisualElement element)
		{
			IVisualElementRenderer renderer;
			return renderers.TryGetValue(element, out renderer) ? renderer : null;
		}

		/// <summary>
		/// Makes the renderer registered for the element once, as the element joins the app.
		/// </summary>
		internal static void CreateRenderer(Element element)
		{
			var visual = element as VisualElement;
			var type = visual == null ? null : Registrar.Registered.GetHandlerType(visual.GetType());
			if (type == null)
			{
				return;
			}
			IVisualElementRenderer renderer;
			lock (renderers)
			{
				if (renderers.TryGetValue(visual, out renderer))
				{
					return;
				}
				renderer = (IVisualElementRenderer)Activator.CreateInstance(type);
				renderers.Add(visual, renderer);
			}
			renderer.SetElement(visual);
			Forms.SendViewInitialized(visual, renderer.View);
		}
	}

	public class FormsApplicationActivity : global::Android.App.Activity
	{
		public void LoadApplication(Application application)
		{
			Application.Current = application;
			application.DescendantAdded += (sender, e) => Added(e.Element);
			AddTree(application.MainPage);
			application.MainPage.SendAppearing();
		}

		static void AddTree(Element element)
		{
			Added(element);
			foreach (var child in ((IElementController)element).LogicalChildren)
			{
				AddTree(child);
			}
		}

		static void Added(Element element)
		{
			var navigationPage = element as NavigationPage;
			if (navigationPage != null)
			{
				navigationPage.Pushed += (sender, e) =>
				{
					var stack = navigationPage.Navigation.NavigationStack;
					if (stack.Count > 1)
					{
						stack[stack.Count - 2].SendDisappearing();
					}
					e.Page.SendAppearing();
				};
				navigationPage.Popped += (sender, e) =>
				{
					e.Page.SendDisappearing();
					navigationPage.CurrentPage.SendAppearing();
				};
			}
			Platform.CreateRenderer(element);
		}
	}
}
