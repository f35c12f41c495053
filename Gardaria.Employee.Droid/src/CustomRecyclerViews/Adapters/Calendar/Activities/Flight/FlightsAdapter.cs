/*
 * Recycler adapter for flight rows. It uses one of two layouts, technical or cabin, for the whole
 * list, chosen by IsTechnical. It binds each row's model as the holder's data context, numbers the
 * row, and highlights the aircraft registration when the aircraft changed. Holders get their own
 * binding context when created. A weak table keeps each registration view's starting typeface and
 * colors so that recycled rows can be put back to them.
 */
using System;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using FFImageLoading;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Android.Graphics;
using MvvmCross.Commands;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Flight
{
    public class FlightsAdapter : MvvmCross.DroidX.RecyclerView.MvxRecyclerAdapter
    {
        #region Constants

        /// <summary>
        /// View-type codes returned by GetItemViewType and matched in OnCreateViewHolder, so the
        /// two must stay distinct.
        /// </summary>
        private const int FlightTechnicalType = 1;
        private const int FlightCabinType = 2;

        #endregion Constants

        // Registration style each view had before any row styled it, so recycled rows can restore it.
        private readonly System.Runtime.CompilerServices.ConditionalWeakTable<Android.Widget.TextView, Tuple<Typeface, Android.Content.Res.ColorStateList>> _registrationDefaults =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Android.Widget.TextView, Tuple<Typeface, Android.Content.Res.ColorStateList>>();

        #region Public Properties

        /// <summary>
        /// Settable from outside; the code of this class never invokes these commands itself.
        /// </summary>
        public IMvxCommand<ActivityFlightModel> NavigateToCrewsCommand { get; set; }
        public IMvxCommand<ActivityFlightModel> OpenServiceTypePopUpCommand { get; set; }
        public IMvxCommand<ActivityFlightModel> OpenSpecialRegistrationPopUpCommand { get; set; }
        public IMvxCommand OpenSphPopUpCommand { get; set; }
        public bool IsTechnical { get; set; }

        #endregion Public Properties

        #region Overrides

        public sealed override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
                    OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType)
        {
            // Each holder gets a new binding context on the parent's Context. It shares the
            // adapter's inflater holder when a BindingContext exists. Its data context stays null
            // until ApplyStyles sets the model.
            var context = new MvvmCross.Platforms.Android.Binding.BindingContext.MvxAndroidBindingContext(parent.Context,
                                        BindingContext?.LayoutInflaterHolder, dataContext: null);

            switch (viewType)
            {
                case FlightTechnicalType:
                    var technicalItem = InflateViewForHolder(parent, Resource.Layout.item_flight_tecnico_details, context);
                    return new TechnicalFlightViewHolder(technicalItem, context);

                case FlightCabinType:
                    var cabinItem = InflateViewForHolder(parent, Resource.Layout.item_flight_cabin_details, context);
                    return new CabinFlightViewHolder(cabinItem, context);


                // Any other code throws; GetItemViewType returns only the two codes above.
                default:
                    throw new Exception("");
            }
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // A holder that is not a flight holder, or a position whose item is not an
            // ActivityFlightModel, is left untouched.
            if (holder is not IFlightViewHolder flightViewHolder)
                return;

            if (GetItem(position) is not ActivityFlightModel model)
                return;

            ApplyStyles(flightViewHolder, model, position);
        }

        private void ApplyStyles(IFlightViewHolder viewHolder, ActivityFlightModel model, int position)
        {
            viewHolder.DataContext = model;
            // One-based, two-digit row numbers: position 0 with entity X gives "#01 - X", position
            // 11 gives "#12 - X", and position 99 gives "#100 - X" because D2 only pads.
            viewHolder.FlightSummarySection.Text = $"#{position + 1:D2} - {model.Entity}";
            
            // The bold orange style is applied here and the original style restored otherwise, since
            // holders are recycled between rows.
            var registrationDefaults = _registrationDefaults.GetValue(viewHolder.RegistrationValue,
                                        view => Tuple.Create(view.Typeface, view.TextColors));
            // GetValue adds an entry only on a view's first bind, before this method changes it,
            // so the stored pair is the layout's own style and never the bold one set below.
            if (model.HasAircraftChanged)
            {
                viewHolder.RegistrationValue.Typeface = Typeface.DefaultBold;
                viewHolder.RegistrationValue.SetTextColor(ColorExtensions.ToColor("#fa6000"));
               
            }
            else
            {
                viewHolder.RegistrationValue.Typeface = registrationDefaults.Item1;
                viewHolder.RegistrationValue.SetTextColor(registrationDefaults.Item2);
            }
        }

        public override int GetItemViewType(int position)
        {
            // Every position gets the same code, based on IsTechnical at the moment of the call.
            return IsTechnical ? FlightTechnicalType : FlightCabinType;
        }

        #endregion Overrides
    }
}
