/*
 * Wraps a report question control in a layout that can show an optional help icon and an error
 * label, and passes values and border colors on to a wrapped child control. Every constructor ends
 * in the four-argument one. It builds the XAML content, adds the help icon if asked for, hides the
 * error label and resolves the dialog service. SetError sets the error label and the child's
 * border color through reflection, and can clear them after a delay. Dispose walks the content
 * stack to dispose its children, then drops the child and service references.
 */
using System;
using System.Linq;
using System.Reflection;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Services;
using Gardaria.Employee.Notify.Entities;
using Gardaria.Employee.Notify.Services.IServices;
using Gardaria.Employee.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Reporting.Base
{
    public partial class FieldControlBase : StackLayout, IReportControl, IDisposable
    {

        private INotifyDialogService _dialogService;
        public bool HasHelp { get; set; }
        public bool HasButtonHelp { get; set; }
        /// <summary>
        /// Text passed to the dialog service when the help icon is tapped.
        /// </summary>
        public string Help;
        public string QuestionId { get; set; }
        public string Value;
        /// <summary>
        /// Receives forwarded values and border color changes; when null, both are skipped.
        /// </summary>
        public IReportControl childReportControl;

        /// <summary>
        /// Exposes the XAML-created StackContainer; the setter swaps out the stack that Dispose
        /// later walks.
        /// </summary>
        public StackLayout Container
        {
            get
            {
                return StackContainer;
            }
            set
            {
                StackContainer = value;
            }
        }

        public object Tag { get; set; }

        public FieldControlBase() : this(false, string.Empty) { }

        public FieldControlBase(bool help, string desc) : this(help, desc, null)
        {
        }

        public FieldControlBase(bool hasHelp, string help, IReportControl control = null) : this(hasHelp, false, help, control)
        {
        }

        public FieldControlBase(bool hasHelp, bool hasButtonHelp, string help, IReportControl control = null)
        {
            HasHelp = hasHelp;
            HasButtonHelp = hasButtonHelp;
            Help = help;
            childReportControl = control;
            // Must run before BuildHelpButton and the LblError line, because GridContent and
            // LblError are created here.
            InitializeComponent();
            if (HasButtonHelp)
            {
                BuildHelpButton();
            }

            LblError.IsVisible = false;

            // Resolved last; TapHelp reads it, and so do only taps that come after construction.
            _dialogService = MvvmCross.Mvx.IoCProvider.Resolve<INotifyDialogService>();
        }

        private void BuildHelpButton() {
            var img = new Image() {
                Source = (ImageSource)new EmployeeStringToImageSourceConverter().Convert("exclamacioninfo.png", typeof(string), null, System.Globalization.CultureInfo.CurrentCulture),
                HeightRequest = 22,
                WidthRequest = 22
            };
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapHelp;
            img.GestureRecognizers.Add(tapGestureRecognizer);
            
            // Places the icon in column 1, row 0 of the content grid.
            GridContent.Children.Add(img, 1, 0);
        }

        private void TapHelp(object sender, EventArgs e)
        {
            _dialogService.ShowImageDialog(Help);
        }

        public void SetError(string error, int secondsToHideMsg = 0)
        {
            // A null or empty error hides the label and sets the plain border color; any other
            // text shows it and sets the error color.
            LblError.IsVisible = !string.IsNullOrEmpty(error);
            LblError.Text = error;

            if (!string.IsNullOrEmpty(error))
            {
                UpdateBorderColor("d4470f");
                if (secondsToHideMsg > 0)
                {
                    // With secondsToHideMsg 3, the label is cleared once, about 3 seconds later,
                    // on the main thread. Returning false stops the timer from repeating.
                    Device.StartTimer(TimeSpan.FromSeconds(secondsToHideMsg), () =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                LblError.Text = string.Empty;
                                LblError.IsVisible = false;
                                // After the error clears, the border color depends on the focus
                                // result from IsSomeFocused.
                                UpdateBorderColor(IsSomeFocused() ? "ffcc00" : "888888");
                            }
                            catch (Exception)
                            {
                            }
                        });
                        return false;
                    });
                }
            }
            else
            {
                UpdateBorderColor("dddddd");
            }
        }

        private bool IsSomeFocused()
        {
            if (!(IsFocused ||
                StackContainer.Children.Where(o => o.IsFocused).Count() > 0))
            {
                if (StackContainer.Children.Count == 1)
                {
                    if (StackContainer.Children[0] is Grid)
                    {
                        var focusedCount = (StackContainer.Children[0] as Grid).Children.Where(o => o.IsFocused).Count();
                    }
                }
            }
            // The result is this control's own IsFocused value.
            return IsFocused;
        }

        private void UpdateBorderColor(string hexColor)
        {
            try
            {
                if (childReportControl != null)
                {
                    // Looks up a property named BorderColor on the child's runtime type. A child
                    // without one is left as it is. A failed assignment, such as a property of
                    // another type, is swallowed by the empty catch.
                    var propertyBorderColor = childReportControl.GetType().GetProperty("BorderColor");
                    if (propertyBorderColor != null)
                    {
                        var color = Color.FromHex(hexColor);
                        propertyBorderColor.SetValue(childReportControl, color);
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        public static string MarkQuestionAsMandatory(string question)
        {
            // Appends the localized mandatory suffix. A null question yields just the suffix,
            // because C# string concatenation treats null as empty.
            question += AppResources.FieldControlBase_MandatoryQuestion;
            return question;
        }

        public void SetValue(ReportControlValue value)
        {
            if (this.childReportControl != null)
                this.childReportControl.SetValue(value);
        }


        public void Dispose()
        {
            // Goes only one level into a Grid child, and only if the Grid itself is not
            // IDisposable. Deeper descendants are not reached.
            foreach (var childreportcontrol in this.StackContainer.Children)
            {
                if (childreportcontrol is IDisposable)
                {
                    (childreportcontrol as IDisposable).Dispose();
                }
                else if (childreportcontrol is Grid)
                {
                    foreach (var grchild in (childreportcontrol as Grid).Children)
                    {
                        if (grchild is IDisposable)
                        {
                            (grchild as IDisposable).Dispose();
                        }
                    }
                }
            }

            // Clearing these makes later SetValue and border updates no-ops.
            this.childReportControl = null;
            _dialogService = null;
        }
    }
}
