/*
 * Builds the page's navigation entries from the bound view model's Reports list and rebuilds them
 * whenever Reports changes, either through the view model's PropertyChanged event or the page's
 * own property-change notification. Rebuilding clears every child of Controls except the first,
 * then adds one button or link per report. Tapping an entry finds the report whose button text
 * matches, stores it as SelectedReport and runs the navigation command.
 */
using System;
using System.Linq;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Forms.Views;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubReportPage : BaseNotifyPage
    {
        /// <summary>
        /// Children before this index are kept on every rebuild, so Controls always retains its
        /// first child.
        /// </summary>
        const byte firstIndexToDelete = 1;
        SubReportViewModel viewModel;

        public SubReportPage()
        {
                this.InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The view model is taken from the MvvmCross binding context's DataContext, not from
            // BindingContext itself.
            viewModel = (SubReportViewModel)BindingContext.DataContext;
            if(viewModel != null)
            {
                viewModel.PropertyChanged += ViewModel_PropertyChanged;
                Title = viewModel.Report.TitleResource;
                // Controls are built here only when reports are already present; otherwise
                // building waits for a Reports change notification.
                if(viewModel.Reports != null && viewModel.Reports.Any())
                {
                    PaintControls();
                }
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Calls the base implementation, not this page's override, so the page does not build
            // the controls twice for one event.
            base.OnPropertyChanged(e.PropertyName);
            if (string.IsNullOrEmpty(e.PropertyName) || viewModel == null)
            {
                return;
            }

            if (e.PropertyName == nameof(viewModel.Reports))
            {

                PaintControls();
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (string.IsNullOrEmpty(propertyName) || viewModel == null)
            {
                return;
            }

            if (propertyName == nameof(viewModel.Reports))
            {
                PaintControls();
            }
        }

        private void PaintControls()
        {
            ClearControls();
            // Reports of type Button become ButtonSubReport elements and every other type becomes
            // a LinkSubReport; both get the report's code, its button text and NavigateToNewPage
            // as the tap callback.
            for (int c = 0; c < viewModel.Reports.Count; c++)
            {
                if (viewModel.Reports[c].SubReportType.Equals(SubReportTypeEnum.Button))
                {
                    Controls.Children.Add(ButtonSubReport.CreateElement(viewModel.Reports[c].Code, viewModel.Reports[c].TextNavigationButton, NavigateToNewPage, false));
                }
                else
                {
                    Controls.Children.Add(LinkSubReport.CreateElement(viewModel.Reports[c].Code, viewModel.Reports[c].TextNavigationButton, NavigateToNewPage, false));
                }
            }
        }

        private void ClearControls()
        {
            // Removes from the fixed index until only that many children remain; with 4 children,
            // three removals leave 1.
            while (Controls.Children.Count > firstIndexToDelete)
            {
                Controls.Children.RemoveAt(firstIndexToDelete);
            }
        }

        private void NavigateToNewPage(string question, string questionId)
        {
            // The report is matched by its button text, so with duplicate texts the first match
            // wins and with no match SelectedReport becomes null.
            viewModel.SelectedReport = viewModel.Reports.FirstOrDefault(c => c.TextNavigationButton.Equals(question));
            viewModel.CmdNavigeToReport.ExecuteAsync();
        }
    }
}
