/*
 * Builds in code the data template that shows each session type option in the facility section as
 * a pressable label frame inside a view cell. Each frame shows the item's Title, keeps the item's
 * IsSelected flag in sync both ways, and takes its enabled state from CanEditFacility on the
 * binding context of the element named "View".
 */
using System.Diagnostics.CodeAnalysis;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Logging;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Forms.Extensions.Converters;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Notify.Entities;
using Gardaria.Employee.Notify.Entities.Enum;
using Gardaria.Employee.Notify.Entities.Events;
using Gardaria.Employee.Notify.MVVM.ViewModels.FlightReports;
using Gardaria.Employee.Notify.MVVM.ViewModels.FlightReports.Parts;
using Gardaria.Employee.Notify.MVVM.ViewModels.FlightReports.SectionViews;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
    /// <summary>
    ///     Section to register the facility aspects
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacilitySectionView : ContentView
    {
        /// <summary>
        ///     Template for a selectable session type option
        /// </summary>
        private DataTemplate CreateSessionTypeTemplate()
        {
            // The factory runs once per created cell, so every row gets its own frame whose
            // relative bindings resolve against that row's item.
            return new DataTemplate(() =>
            {
                var sessionTypeFrame = new PressableLabelFrame
                {
                    StyleId = "SessionTypeFrame"
                };

                sessionTypeFrame.SetBinding(PressableLabelFrame.TextProperty, new Binding("Title"));
                sessionTypeFrame.SetValue(PressableFrame.ButtonHeightProperty, 44);
                sessionTypeFrame.SetValue(PressableFrame.UnselectableProperty, true);
                sessionTypeFrame.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                sessionTypeFrame.SetValue(PressableFrame.EnabledTextColorProperty, "#FFFFFF");
                sessionTypeFrame.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
                sessionTypeFrame.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#f4f4f4");
                sessionTypeFrame.SetValue(PressableFrame.BorderWidthProperty, 1);
                sessionTypeFrame.SetValue(PressableFrame.CornerRadiusProperty, 5);
                // Value is bound to the same Title as the shown text, so an option's value and
                // label always match.
                sessionTypeFrame.SetBinding(PressableFrame.ValueProperty, new Binding("Title"));
                // The explicit source points this binding at the element named "View" rather than
                // the row item, so editability follows the section's view model. The lookup
                // happens each time a cell is built.
                sessionTypeFrame.SetBinding(VisualElement.IsEnabledProperty,
                    new Binding("BindingContext.CanEditFacility", source: this.FindByName<object>("View")));
                // TwoWay means pressing the frame writes back into the item's IsSelected, and a
                // change on the item updates the pressed state.
                sessionTypeFrame.SetBinding(PressableFrame.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));
                sessionTypeFrame.SetValue(PressableLabelFrame.FontSizeProperty, 13);

                // The template yields cells rather than bare views, so the frame is wrapped in a
                // ViewCell.
                return new ViewCell
                {
                    View = sessionTypeFrame
                };
            });
        }
    }
}
