/*
 * A modal dialog that shows a title and a caller-supplied set of buttons. Both values come in
 * through bindable properties, and their change callbacks copy each value into the elements named
 * in the XAML: the title goes into TitleLabel and the elements go into ButtonsContainer.
 */
using System.Collections.Generic;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ButtonsModal : Gardaria.Employee.Forms.Controls.Modals.Base.BaseModal
    {
        /// <summary>
        /// Registered under the name "Title" with two-way binding. When the value changes, the text
        /// is copied straight into TitleLabel.
        /// </summary>
        public static BindableProperty TitleTextProperty =
            BindableProperty.Create(nameof(Title),
                                    typeof(string),
                                    typeof(ButtonsModal),
                                    string.Empty,
                                    BindingMode.TwoWay,
                                    null,
                                    propertyChanged: OnTitlePropertyChanged);

        /// <summary>
        /// Hides the base class's TitleProperty with this same object, so bindings made through
        /// either field read and write the same value.
        /// </summary>
        public static new BindableProperty TitleProperty = TitleTextProperty;

        public static BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource),
                                    typeof(ICollection<Element>),
                                    typeof(ButtonsModal),
                                    null,
                                    BindingMode.TwoWay,
                                    null,
                                    propertyChanged: OnItemsSourcePropertyChanged);

        public ButtonsModal()
        {
            // Builds TitleLabel and ButtonsContainer, which both change callbacks write into.
            InitializeComponent();
        }

        public string Title
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        public ICollection<Element> ItemsSource
        {
            get => (ICollection<Element>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        private static void OnItemsSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var modal = (ButtonsModal)bindable;
            // A null collection returns early and leaves the existing buttons in place.
            if (newValue == null)
                return;
            // Elements are appended in enumeration order after any children already in the
            // container.
            foreach (var element in (ICollection<Element>)newValue)
            {
                modal.ButtonsContainer.Children.Add(element as View);
            }
        }

        private static void OnTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var alert = (ButtonsModal)bindable;
            alert.TitleLabel.Text = (string)newValue;
        }
    }
}
