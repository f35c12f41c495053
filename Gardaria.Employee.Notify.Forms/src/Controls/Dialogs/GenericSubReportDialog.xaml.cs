/*
 * Fills a popup with buttons and labels built from the report fields of one section. The
 * constructor turns on the loading flag, resolves its services from the MvvmCross container and
 * loads the XAML. It then queues the data load on the main thread. That work fetches the fields
 * and phone numbers, puts matching phone numbers into the fields, and builds each field's control
 * in `Order` sequence. It moves only the inner Button or Label into `ContentLayout`, then turns
 * loading off and shows the frame.
 */
namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    using Gardaria.Employee.Notify.BL.IManagement;
    using Gardaria.Employee.Notify.DL.IRepository;
    using Gardaria.Employee.Notify.Entities.DataModel;
    using Gardaria.Employee.Forms.Controls.Reporting.Base;
    using Gardaria.Employee.Notify.Forms.Contracts;
    using Gardaria.Employee.Entities.DataModel;
    using Gardaria.Employee.Forms.Controls.Reporting.Common;
    using Gardaria.Employee.Forms.Helpers;
    using MvvmCross;
    using Rg.Plugins.Popup.Pages;
    using System;
    using System.Linq;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GenericSubReportDialog : PopupPage
    {
        /// <summary>
        /// The is loading property
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create("IsLoading", typeof(bool), typeof(GenericSubReportDialog), false, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The is visible frame property
        /// </summary>
        public static readonly BindableProperty IsVisibleFrameProperty = BindableProperty.Create("IsVisibleFrame", typeof(bool), typeof(GenericSubReportDialog), false, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// Resolved in the constructor and used only inside the queued load callback.
        /// </summary>
        IReportFieldsRepository repoField;
        IManagementPhoneNumber managementPhone;
        /// <summary>
        /// Set true before anything is fetched and false only after every field has been added.
        /// </summary>
        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        /// <summary>
        /// Stays false until the load callback finishes, so the frame is only shown once its
        /// content is in place.
        /// </summary>
        public bool IsVisibleFrame
        {
            get { return (bool)GetValue(IsVisibleFrameProperty); }
            set { SetValue(IsVisibleFrameProperty, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericSubReportDialog"/> class.
        /// </summary>
        /// <param name="PopUpSectionId">The pop up section identifier.</param>
        public GenericSubReportDialog(string PopUpSectionId)
        {

            IsLoading = true;
            repoField = Mvx.IoCProvider.Resolve<IReportFieldsRepository>();
            var reportbuilder = Mvx.IoCProvider.Resolve<INotifyReportBuilder>();
            managementPhone = Mvx.IoCProvider.Resolve<IManagementPhoneNumber>();
            InitializeComponent();

            // These lookups come after InitializeComponent because the page's XAML resources are
            // loaded there.
            Style styleButton = Resources.GetStyle("ButtonSubReportPopupStyle");
            Style styleLabel = Resources.GetStyle("LabelSubReportPopupStyle");
            // Queuing the load lets the constructor return at once, and keeps the later changes to
            // `ContentLayout` on the UI thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var controls = await repoField.Get(PopUpSectionId);
                var phones = await managementPhone.GetPhones();
                // Fields are added in ascending Order, so Orders 3, 1, 2 appear as 1, 2, 3.
                foreach (var field in controls.OrderBy(f => f.Order))
                {
                    // A phone matches when its description equals the field's OptionValues. On a
                    // match, OptionValues becomes the number and the number is appended to the
                    // Question, so "Call " becomes "Call 555".
                    PhoneNumber phone = phones.FirstOrDefault(p => p.PhoneDescription.Equals(field.OptionValues));
                    if (phone != null)
                    {
                        field.OptionValues = phone.Number;
                        field.Question = field.Question + phone.Number;
                    }
                    FieldControlBase control = reportbuilder.BuildControl(field, null);
                    if (control != null && field.DataType == 21)
                    {
                        // Only the Button inside the ButtonSubReport's StackLayout is kept and
                        // moved to the popup; the rest of the built control is dropped.
                        Button butt = control.Container.Children.OfType<ButtonSubReport>().FirstOrDefault().Content is StackLayout stack ? stack.Children.OfType<Button>().FirstOrDefault() : null;
                        butt.HorizontalOptions = LayoutOptions.FillAndExpand;
                        butt.VerticalOptions = LayoutOptions.FillAndExpand;
                        butt.Font = Font.OfSize("Roboto", 15);
                        butt.Style = styleButton;
                        ContentLayout.Children.Add(butt);
                    }
                    if (control != null && field.DataType == 17)
                    {
                        // For DataType 17, only the LabelView from the built control is reused.
                        Label label = control.Container.Children.OfType<LabelView>().FirstOrDefault();
                        label.HorizontalOptions = LayoutOptions.StartAndExpand;
                        label.VerticalOptions = LayoutOptions.CenterAndExpand;
                        label.Style = styleLabel;
                        ContentLayout.Children.Add(label);
                    }
                }
                // Both flags change only after the loop has processed every field.
                IsLoading = false;
                IsVisibleFrame = true;
            });
        }
    }
}
