/*
 * Adds a description text and its horizontal alignment to the base question dialog.
 * ImageQuestionDialog and ImageAlertQuestionDialog both derive from it. Both values are bindable
 * properties whose change callbacks write straight to the DescriptionLabel element declared in
 * XAML: Description to its Text, and HorizontalMessageAligment to its HorizontalTextAlignment.
 */
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageQuestionDialog : Base.BaseQuestionDialog
    {
        /// <summary>
        /// It uses an empty-string default and two-way binding. With no change, the callback never
        /// runs, so DescriptionLabel keeps its XAML text until Description is set.
        /// </summary>
        public static BindableProperty DescriptionTextProperty = BindableProperty.Create(
                                                               propertyName: "Description",
                                                               returnType: typeof(string),
                                                               declaringType: typeof(MessageQuestionDialog),
                                                               defaultValue: string.Empty,
                                                               defaultBindingMode: BindingMode.TwoWay,
                                                               propertyChanged: OnDescriptionPropertyChanged);

        /// <summary>
        /// The default is TextAlignment.Start, so a description lines up at the leading edge unless
        /// a caller picks Center or End.
        /// </summary>
        public static BindableProperty HorizontalMessageAligmentProperty = BindableProperty.Create(
                                                              propertyName: "HorizontalMessageAligment",
                                                              returnType: typeof(TextAlignment),
                                                              declaringType: typeof(Alerts.MessageAlert),
                                                              defaultValue: TextAlignment.Start,
                                                              defaultBindingMode: BindingMode.TwoWay,
                                                              propertyChanged: OnHorizontalMessageAligmentPropertyChanged);
        /// <summary>
        /// InitializeComponent loads the XAML and creates DescriptionLabel. The callbacks below
        /// write to that label, so it must exist before either property is set.
        /// </summary>
        public MessageQuestionDialog()
        {
            InitializeComponent();
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionTextProperty); }
            set { SetValue(DescriptionTextProperty, value); }
        }

        public TextAlignment HorizontalMessageAligment
        {
            get { return (TextAlignment)GetValue(HorizontalMessageAligmentProperty); }
            set { SetValue(HorizontalMessageAligmentProperty, value); }
        }

        private static void OnDescriptionPropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            (bindable as MessageQuestionDialog).DescriptionLabel.Text = (string)newValue;
        }

        /// <summary>
        /// The new alignment affects only the description label; the title and any image in derived
        /// dialogs keep their own alignment.
        /// </summary>
        private static void OnHorizontalMessageAligmentPropertyChanged(
           BindableObject bindable,
           object oldValue,
           object newValue)
        {
            (bindable as MessageQuestionDialog).DescriptionLabel.HorizontalTextAlignment = (TextAlignment)newValue;
        }
    }
}
