// Stand-in for the Android.Graphics types of Mono.Android that the app calls; nothing is drawn.
using Android.Content.Res;

namespace Android.Graphics
{
	public struct Color
	{
		public Color(int argb)
		{
			Argb = argb;
		}

		public int Argb { get; }

		public static Color Transparent
		{
			get { return new Color(0); }
		}

		public static Color White
		{
			get { return new Color(unchecked((int)0xFFFFFFFF)); }
		}

		public static Color Gray
		{
			get { return new Color(unchecked((int)0xFF888888)); }
		}
	}

	public class Bitmap : Java.Lang.Object
	{
	}

	public static class BitmapFactory
	{
		public static Bitmap DecodeResource(Resources res, int id)
		{
			Resources.GetName("drawable", id);
			return new Bitmap();
		}
	}

	public class Typeface : Java.Lang.Object
	{
	}
}

namespace Android.Graphics.Drawables
{
	/// <summary>
	/// A drawable of the app's resources; ToString gives its resource name.
	/// </summary>
	public class Drawable : Java.Lang.Object
	{
		readonly string name;

		protected Drawable()
		{
		}

		internal Drawable(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name ?? base.ToString();
		}
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color)
		{
			Color = color;
		}

		public Color Color { get; }
	}
}
