/*
 * A quiz answer tile showing a lesson image and a caption chosen by quiz type, whose overlay
 * colour reports its state: red when selected, otherwise white when focused and black when not.
 * Taps on the caption area raise OnTapped, and setting IsFocused raises OnSelectionChange, while
 * SetFocus and UnFocus change focus without raising it. IsTrue and IsFalse show the answer result
 * at full opacity.
 */
namespace RendaTia
{
	using System;
	using Xamarin.Forms;


	public partial class ImageButtons : ContentView
	{
		public LessonsContent content;
		bool isFocused = false;
		bool isSelected = false;

		public event Action<Object> OnSelectionChange;
		public event Action<Object> OnTapped;

		public ImageButtons(LessonsContent _content,int quizieType_index)
		{
			this.InitializeComponent();

			if(Device.OS == TargetPlatform.iOS)
				stkRoundedLayer.IsVisible = false;

			content = _content;
			BindEvents();
			
			imgBackground.Source = content.GetImageSource();

			// Only selectFromArabicList shows the source-language text. Every other value,
			// including unknown ones, shows the translation.
			switch(quizieType_index)
			{
				case (int)QuizieType.selectFromEnglishList:
					lblTitle.Text = content.to_text;
					break;
				case (int)QuizieType.selectFromArabicList:
					lblTitle.Text = content.from_text;
					break;
				case (int)QuizieType.selectFromWavList:
					lblTitle.Text = content.to_text;
					break;
				case (int)QuizieType.staggeredPosition:
					lblTitle.Text = content.to_text;
					break;
				default:
					lblTitle.Text = content.to_text;
					break;
			}
		}

		public bool IsFocused
		{
			get 
			{ 
				return isFocused; 
			} 
			set 
			{
				isFocused = value;
				// Selection outranks focus in the colour, and the event fires on every set, even
				// when the value is unchanged.
				stkOverLay.BackgroundColor = isSelected ? Color.Red : (isFocused ? Color.White : Color.Black);

				if (OnSelectionChange != null)
				{
					OnSelectionChange (this);
				}
			}
		}

		public bool IsSelected
		{
			get { return isSelected; } 
			set 
			{ 
				isSelected = value;
				stkOverLay.BackgroundColor = isSelected ? Color.Red : (IsFocused ? Color.White : Color.Black);
			}
		}

		void TapHandler(object sender, EventArgs e)
		{
			try
			{
					if (OnTapped != null)
					{
						OnTapped (this);
					}
			}
			catch (Exception ex)
			{
			}
		}


		void BindEvents()
		{
			try
			{
				TapGestureRecognizer tapGesture = new TapGestureRecognizer ();
				tapGesture.Tapped += TapHandler;
				stkLabel.GestureRecognizers.Add (tapGesture);
			}
			catch (Exception ex)
			{
			}
		}

		public void Select()
		{
			// Select and UnSelect both set the overlay to half opacity; they differ only in
			// IsSelected.
			stkOverLay.Opacity = 0.5;
			IsSelected = true;
		}

		public void UnSelect()
		{
			stkOverLay.Opacity = 0.5;
			IsSelected = false;
		}

		public void IsTrue()
		{
			stkOverLay.Opacity = 1.0;
			// Only a focused tile turns green; an unfocused one turns black whatever its
			// selection.
			stkOverLay.BackgroundColor = isFocused ? Color.Green : Color.Black;
		}

		public void IsFalse()
		{
			stkOverLay.Opacity = 1.0;
			stkOverLay.BackgroundColor = isFocused ? Color.Red : Color.Black;
		}

		public void UnFocus()
		{
			isFocused = false;
			stkOverLay.Opacity = 0.5;
			// Writes the field directly, so no OnSelectionChange is raised, and the colour ignores
			// selection; SetFocus below works the same way.
			stkOverLay.BackgroundColor = isFocused ? Color.White : Color.Black;
		}

		public void SetFocus()
		{
			isFocused = true;
			stkOverLay.Opacity = 0.5;
			stkOverLay.BackgroundColor = isFocused ? Color.White : Color.Black;
		}
	}
}
