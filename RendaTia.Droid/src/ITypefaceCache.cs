using Android.Graphics;

namespace RendaTia.Droid
{
	/// <summary>
	/// Simple cache for Typeface to avoid redundantly loading same typeface many times
	/// </summary>
	public interface ITypefaceCache
	{
		/// <summary>
		/// Stores the typeface.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="typeface">Typeface.</param>
		void StoreTypeface(string key, Typeface typeface);

		/// <summary>
		/// Removes the typeface.
		/// </summary>
		/// <param name="key">Key.</param>
		void RemoveTypeface(string key);

		/// <summary>
		/// Retrieves the typeface.
		/// </summary>
		/// <returns>The typeface.</returns>
		/// <param name="key">Key.</param>
		Typeface RetrieveTypeface(string key);
	}
}
