/*
 * Builds the row template for a list of delay entries, with a time picker, a delay picker and a
 * sub-delay picker stacked in each row. Bindings without a source resolve against the row's own
 * item, while bindings with source: view resolve against the element named "View" in this section,
 * so edit permission and the shared commands come from the surrounding view model. Picking a delay
 * or a sub-delay triggers two commands, one on the enclosing parent's context and one on the row
 * item.
 */
using Behaviors;
using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Gardaria.Employee.Notify.Entities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
	public partial class DelaySectionView : ContentView
	{

		private DataTemplate CreateDelayTemplate()
		{
			// The factory lambda builds new controls, bindings and behaviors for each cell, so no
			// row shares control instances with another.
			return new DataTemplate(() =>
			{
				// Typed as object because it is only used as a binding source for the page-level
				// bindings below.
				var view = this.FindByName<object>("View");

				var timePicker = new MaterialTimePicker();
				// These limits bound the picker to 0:00 through 23:59.
				timePicker.SetValue(MaterialTimePicker.MinHoursProperty, 0);
				timePicker.SetValue(MaterialTimePicker.MinMinutesProperty, 0);
				timePicker.SetValue(MaterialTimePicker.MaxHoursProperty, 23);
				timePicker.SetValue(MaterialTimePicker.MaxMinutesProperty, 59);
				timePicker.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.CanEditDelay", source: view));
				timePicker.SetBinding(BaseMaterialControl.PlaceholderProperty, "TimePlaceHolder");
				// TwoWay writes the picked time back into the row item's DelayTime.Value, next to
				// its Errors.
				timePicker.SetBinding(MaterialTimePicker.TimeProperty, "DelayTime.Value", BindingMode.TwoWay);
				timePicker.SetBinding(BaseMaterialControl.ErrorsProperty, "DelayTime.Errors", BindingMode.TwoWay);
				timePicker.SetBinding(BaseMaterialControl.OnFocusLostCommandProperty, new Binding("BindingContext.OnChangeTime", source: view));

				var delayField = new MaterialAutoCompleteTextField();
				delayField.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.CanEditDelay", source: view));
				delayField.SetBinding(BaseMaterialControl.PlaceholderProperty, "DelayPlaceHolder");
				// Set as a fixed value, not bound, so every item is displayed through its
				// DescriptionFormatted member.
				delayField.SetValue(MaterialAutoCompleteTextField.DisplayMemberPathProperty, "DescriptionFormatted");
				delayField.SetBinding(MaterialAutoCompleteTextField.ItemsSourceProperty, "Delays");
				delayField.SetBinding(MaterialAutoCompleteTextField.SelectedItemProperty, "SelectedDelay.Value", BindingMode.TwoWay);
				delayField.SetBinding(BaseMaterialControl.ErrorsProperty, "SelectedDelay.Errors", BindingMode.TwoWay);

				var delayBehavior = new EventHandlerBehavior();
				// The behavior attaches to the control's event by this name, so it must match the
				// event name exactly.
				delayBehavior.SetValue(EventHandlerBehavior.EventNameProperty, "OnItemSelectedChanged");
				var delayChangeAction = new InvokeCommandAction();
				// "Parent." climbs one level above the View element to reach the enclosing
				// context's OnChangeCommand.
				delayChangeAction.SetBinding(InvokeCommandAction.CommandProperty, new Binding("Parent.BindingContext.OnChangeCommand", source: view));
				var delaySelectAction = new InvokeCommandAction();
				delaySelectAction.SetBinding(InvokeCommandAction.CommandProperty, "ChangeDelayCommand");
				// The Actions collection is read from the behavior and filled in place instead of
				// being replaced.
				var delayActions = (BindableObjectCollection)delayBehavior.GetValue(BehaviorPropertiesBase.ActionsProperty);
				delayActions.Add(delayChangeAction);
				delayActions.Add(delaySelectAction);
				delayField.Behaviors.Add(delayBehavior);

				var subDelayField = new MaterialAutoCompleteTextField();
				// SubDelayVisible on the row item decides whether the sub-delay picker is shown at
				// all.
				subDelayField.SetBinding(VisualElement.IsVisibleProperty, "SubDelayVisible");
				subDelayField.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.CanEditDelay", source: view));
				subDelayField.SetBinding(BaseMaterialControl.PlaceholderProperty, "SubDelayPlaceHolder");
				subDelayField.SetValue(MaterialAutoCompleteTextField.DisplayMemberPathProperty, "DescriptionFormatted");
				// The choices follow the currently selected delay, so changing SelectedDelay.Value
				// swaps this list.
				subDelayField.SetBinding(MaterialAutoCompleteTextField.ItemsSourceProperty, "SelectedDelay.Value.SubDelays");
				subDelayField.SetBinding(MaterialAutoCompleteTextField.SelectedItemProperty, "SelectedSubDelay.Value", BindingMode.TwoWay);
				subDelayField.SetBinding(BaseMaterialControl.ErrorsProperty, "SelectedSubDelay.Errors", BindingMode.TwoWay);

				var subDelayBehavior = new EventHandlerBehavior();
				subDelayBehavior.SetValue(EventHandlerBehavior.EventNameProperty, "OnItemSelectedChanged");
				var subDelayChangeAction = new InvokeCommandAction();
				subDelayChangeAction.SetBinding(InvokeCommandAction.CommandProperty, new Binding("Parent.BindingContext.OnChangeCommand", source: view));
				var subDelaySelectAction = new InvokeCommandAction();
				subDelaySelectAction.SetBinding(InvokeCommandAction.CommandProperty, "ChangeSubDelayCommand");
				var subDelayActions = (BindableObjectCollection)subDelayBehavior.GetValue(BehaviorPropertiesBase.ActionsProperty);
				subDelayActions.Add(subDelayChangeAction);
				subDelayActions.Add(subDelaySelectAction);
				subDelayField.Behaviors.Add(subDelayBehavior);

				// The order in which the children are added is their top-to-bottom order in the
				// row.
				var layout = new StackLayout();
				layout.Children.Add(timePicker);
				layout.Children.Add(delayField);
				layout.Children.Add(subDelayField);

				return new ViewCell
				{
					StyleId = "Cell",
					View = layout
				};
			});
		}
	}
}
