/*
 * Alert whose description label is driven by two bindable properties. Its text and visibility
 * follow Description, and its horizontal alignment follows HorizontalMessageAligment. While the
 * text is empty, the label is hidden and its margin is zeroed; the margin is restored once text is
 * set again.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts
{
	public partial class MessageAlert : Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts.Base.BaseAlert
	{
		public MessageAlert ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Label margin saved the first time the description becomes empty, so it can be restored
		/// later; it stays null until then.
		/// </summary>
		private Thickness? _descriptionMargin;

		public string Description
		{
			get => (string)GetValue(DescriptionTextProperty);
			set => SetValue(DescriptionTextProperty, value);
		}

		public TextAlignment HorizontalMessageAligment
		{
			get => (TextAlignment)GetValue(HorizontalMessageAligmentProperty);
			set => SetValue(HorizontalMessageAligmentProperty, value);
		}

		public static BindableProperty DescriptionTextProperty = BindableProperty.Create("Description", typeof(string), typeof(MessageAlert), string.Empty, propertyChanged: OnDescriptionPropertyChanged);

		public static BindableProperty HorizontalMessageAligmentProperty = BindableProperty.Create("HorizontalMessageAligment", typeof(TextAlignment), typeof(MessageAlert), TextAlignment.Start, propertyChanged: OnHorizontalMessageAligmentPropertyChanged);

		static void OnDescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			MessageAlert c = (MessageAlert)bindable;
			c.DescriptionLabel.Text = (string)newValue;
			if (string.IsNullOrEmpty(c.DescriptionLabel.Text))
			{
				// Saved only once, so a second empty value doesn't overwrite the saved margin with
				// the zeroed one.
				if (!c._descriptionMargin.HasValue)
					c._descriptionMargin = c.DescriptionLabel.Margin;
				c.DescriptionLabel.IsVisible = false;
				c.DescriptionLabel.Margin = 0;
			}
			else
			{
				c.DescriptionLabel.IsVisible = true;
				// If the description was never empty, nothing was saved and the current margin is
				// kept.
				if (c._descriptionMargin.HasValue)
					c.DescriptionLabel.Margin = c._descriptionMargin.Value;
			}
		}

		static void OnHorizontalMessageAligmentPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((MessageAlert)bindable).DescriptionLabel.HorizontalTextAlignment = (TextAlignment)newValue;
		}
	}
}
