/*
 * Holds a progress value and an image name and raises an event each time either is set, so other
 * code can redraw; OnClicked forwards a click as Clicked with the control itself as argument.
 */
namespace RendaTia
{
	using System;
	using Xamarin.Forms;

	public class CircularProgressbar : StackLayout
	{
		int _Progress;
		string _ImageName = string.Empty;

		public CircularProgressbar()
		{}

		public event Action<string> OnImageChange;
		public event Action<Object> Clicked;
		public event Action<int> OnProgressValueChange;

		public int Progress {

			get
			{
				return _Progress;
			}

			set
			{
				// Stored and announced without a range check, even when equal to the current
				// value.
				_Progress = value;
				
				if (OnProgressValueChange != null)
				{
					OnProgressValueChange.Invoke (_Progress);
				}
			}
		}

		public string ImageName
		{
			get
			{
				return _ImageName;
			}

			set
			{
				_ImageName = value;

				if (OnImageChange != null)
				{
					OnImageChange (_ImageName);
				}
			}
		}

		public void OnClicked()
		{
			if (Clicked != null)
			{
				Clicked(this);
			}
		}
	}
}
