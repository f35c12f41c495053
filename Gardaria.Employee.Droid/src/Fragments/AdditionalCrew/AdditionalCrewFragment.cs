/*
 * Builds the additional-crew request form: it inflates a layout, fills labels and hints from
 * localized resources, then binds every field to AdditionalCrewViewModel through one MvvmCross
 * binding set. Each form value is bound with its own Errors list from the view model's
 * AdditionalCrew properties, so validation messages show on the matching field. HasErrors switches
 * the screen: when true, the swipe-refresh layout is shown and the form container and send button
 * are hidden. Pulling to refresh runs the view model's refresh command.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Google.Android.Material.Button;
using Android.Widget;
using MvvmCross.DroidX;
using MvvmCross.Platforms.Android.Binding;

namespace Gardaria.Employee.Droid.Fragments.AdditionalCrew
{
	public class AdditionalCrewFragment : BaseFragment
	{
		public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// LoadingOverlay becomes a binding target further down, so the overlay is created
			// before the binding set is built.
			AddLoadingOverlay(true);

			// With a null root the inflated view is returned unattached, and its top-level layout
			// parameters are not resolved against a parent.
			View fragment = inflater.Inflate(Resource.Layout.fragment_additional_crew_form, null);

			MvxSwipeRefreshLayout refreshLayout = fragment.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.base_scrollable_container_refreshlayout);
			// Sets the colour of the refresh spinner.
			refreshLayout.SetColorSchemeResources(Resource.Color.secondaryColor);

			TextView errorMessageLine1 = fragment.FindViewById<TextView>(Resource.Id.error_view_string_first);
			errorMessageLine1.Text = AppResources.AdditionalCrew_ErrorMessage_Line1;

			TextView errorMessageLine2 = fragment.FindViewById<TextView>(Resource.Id.error_view_string_second);
			errorMessageLine2.Text = AppResources.AdditionalCrew_ErrorMessage_Line2;

			ScrollView regularFormContainer = fragment.FindViewById<ScrollView>(Resource.Id.additional_crew_request_regular_container);

			TextView requestTitle = fragment.FindViewById<TextView>(Resource.Id.reports_mandatory_header_textview);
			requestTitle.Text = AppResources.Reports_MandatoryHeaderText;

			TextView requestInfo = fragment.FindViewById<TextView>(Resource.Id.additional_crew_configuration);

			DatePickerMaterialField flightDateField = fragment.FindViewById<DatePickerMaterialField>(Resource.Id.additional_crew_request_form_flight_date);
			flightDateField.Hint = AppResources.AdditionalCrew_FlightDate;
			flightDateField.HelperText = AppResources.AdditionalCrew_FlightDateHelp;

			NumberMaterialTextField flightNumberField = fragment.FindViewById<NumberMaterialTextField>(Resource.Id.additional_crew_request_form_flight_number);
			flightNumberField.Hint = AppResources.AdditionalCrew_FlightNumber;

			// The leg code uses the base MaterialEditText type because it needs only a hint and a
			// text binding.
			Controls.MaterialEditTexts.Base.MaterialEditText additionalCrewLegCode = fragment.FindViewById<Controls.MaterialEditTexts.Base.MaterialEditText>(Resource.Id.additional_crew_request_form_leg_code);
			additionalCrewLegCode.Hint = AppResources.AdditionalCrew_LegCode;

			Controls.MaterialEditTexts.AutoComplete.AutoCompleteMaterialTextField additionalCrewDepartureAirport = fragment.FindViewById<Controls.MaterialEditTexts.AutoComplete.AutoCompleteMaterialTextField>(Resource.Id.additional_crew_request_form_departure_airport);
			additionalCrewDepartureAirport.Hint = AppResources.AdditionalCrew_DepartureAirport;
			// Suggestion items from AirportsSuggestions are shown by their IataCode property, so
			// each item must expose IataCode.
			additionalCrewDepartureAirport.DisplayMemberPath = "IataCode";

			MaterialButton sendQuestion = fragment.FindViewById<MaterialButton>(Resource.Id.additional_crew_request_send_request);
			sendQuestion.Text = AppResources.AdditionalCrew_CreateRequest;

			var set = this.CreateBindingSet<AdditionalCrewFragment, AdditionalCrewViewModel>();

			// Refresh Layout
			set.Bind(refreshLayout).For(x => x.BindVisible()).To(vm => vm.HasErrors);
			// Refreshing mirrors IsRefreshing, so the spinner stops only when the view model
			// clears that flag.
			set.Bind(refreshLayout).For(p => p.Refreshing).To(vm => vm.IsRefreshing);
			set.Bind(refreshLayout).For(p => p.RefreshCommand).To(vm => vm.RefreshAdditionalCrewRequestCommand);

			// Regular Container
			set.Bind(regularFormContainer).For(x => x.BindHidden()).To(vm => vm.HasErrors);

			set.Bind(LoadingOverlay).For(x => x.BusyText).To(vm => vm.BusyText);

			// With no For, the TextView's default target, Text, receives the configuration string.
			set.Bind(requestInfo).To(vm => vm.AdditionalCrewConfigurationString);

			// TwoWay mode writes a picked date back to FlightDateTime.Value; the other bindings
			// set no mode and use the default for their target property.
			set.Bind(flightDateField).For(v => v.DateSelected).To(vm => vm.AdditionalCrew.FlightDateTime.Value).Mode(MvvmCross.Binding.MvxBindingMode.TwoWay);
			set.Bind(flightDateField).For(v => v.Errors).To(vm => vm.AdditionalCrew.FlightDateTime.Errors);
			set.Bind(flightNumberField).For(v => v.Text).To(vm => vm.AdditionalCrew.FlightNumber.Value);
			set.Bind(flightNumberField).For(v => v.Errors).To(vm => vm.AdditionalCrew.FlightNumber.Errors);

			set.Bind(additionalCrewLegCode).For(v => v.Text).To(vm => vm.AdditionalCrew.LegCode);
			// Typed text goes to DepartureAirport.Value, while ItemsSource below supplies the
			// suggestion list independently.
			set.Bind(additionalCrewDepartureAirport).For(v => v.Text).To(vm => vm.AdditionalCrew.DepartureAirport.Value);
			set.Bind(additionalCrewDepartureAirport).For(v => v.ItemsSource).To(vm => vm.AirportsSuggestions) ;
			set.Bind(additionalCrewDepartureAirport).For(v => v.Errors).To(vm => vm.AdditionalCrew.DepartureAirport.Errors);

			set.Bind(sendQuestion).For(p => p.BindHidden()).To(vm => vm.HasErrors);
			// With no For, the button's default click target is used, so a tap runs
			// SendRequestCommand.
			set.Bind(sendQuestion).To(vm => vm.SendRequestCommand);

			// None of the bindings above take effect until Apply is called.
			set.Apply();

			return fragment;
		}
	}
}
