/*
 * A selectable row view that offers its title, an image name and that image's visibility as
 * two-way bindable properties. Each property's change callback copies the new value onto a named
 * child element: the title label's text, the image's SvgName, or the image's IsVisible flag. The
 * separator child is exposed read-only.
 */
using Gardaria.Employee.Forms.Controls;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Cells.Base
{
	public partial class SelectionCell : ContentView
	{
		public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(SelectionCell), null, BindingMode.TwoWay, null, OnTitlePropertyChanged, null, null, null);

		public static readonly BindableProperty ImgSelectedProperty = BindableProperty.Create("ImgSelected", typeof(string), typeof(SelectionCell), null, BindingMode.TwoWay, null, OnImgSelectedPropertyChanged, null, null, null);

		/// <summary>
		/// The default is true, and a change callback does not run for the default value, so the
		/// image keeps its markup visibility until a different value is set.
		/// </summary>
		public static readonly BindableProperty ImgSelectedIsVisibleProperty = BindableProperty.Create("ImgSelectedIsVisible", typeof(bool), typeof(SelectionCell), true, BindingMode.TwoWay, null, OnImgSelectedIsVisiblePropertyChanged, null, null, null);

		public BoxView Separator
		{
			get
			{
				return ControlSeparator;
			}
		}

		public string Title
		{
			get
			{
				return (string)GetValue(TitleProperty);
			}
			set
			{
				SetValue(TitleProperty, value);
			}
		}

		public string ImgSelected
		{
			get
			{
				return (string)GetValue(ImgSelectedProperty);
			}
			set
			{
				SetValue(ImgSelectedProperty, value);
			}
		}

		public bool ImgSelectedIsVisible
		{
			get
			{
				return (bool)GetValue(ImgSelectedIsVisibleProperty);
			}
			set
			{
				SetValue(ImgSelectedIsVisibleProperty, value);
			}
		}

		public SelectionCell()
		{
			// Creates the named children that Separator and the change callbacks below read.
			InitializeComponent();
		}

		private static void OnImgSelectedIsVisiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			SelectionCell selectionCell = (SelectionCell)bindable;
			// Any value other than a bool is ignored, and the image keeps its last visibility.
			if (newValue is bool)
			{
				bool isVisible = (bool)newValue;
				selectionCell.ImageSelected.IsVisible = isVisible;
			}
		}

		private static void OnImgSelectedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			SelectionCell selectionCell = (SelectionCell)bindable;
			string text = newValue as string;
			// A null value is ignored, so clearing ImgSelected leaves the previous image name in
			// place.
			if (text != null)
			{
				selectionCell.ImageSelected.SvgName = text;
			}
		}

		private static void OnTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			SelectionCell selectionCell = (SelectionCell)bindable;
			string text = newValue as string;
			// A null value is ignored, so setting Title to null leaves the old text shown.
			if (text != null)
			{
				selectionCell.TitleText.Text = text;
			}
		}
	}
}
