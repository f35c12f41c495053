/*
 * Renders a summary row for a Deferred, showing its joined flight numbers and aircraft
 * registration. It also has a button that passes the Deferred to the owning DeferredsAdapter's
 * NavigateToDeferredCommand. Label and button texts come from AppResources once in the
 * constructor, while the two value bindings wait for the first DataContext.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
    public class FlightDeferredGeneralViewHolder : MvxRecyclerViewHolder
    {
        #region Public Properties 

        public TextView FlightNumbers { get; }
        public TextView RegistrationValue { get; }

        #endregion

        #region Constructors

        public FlightDeferredGeneralViewHolder(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
            // The two label views stay as locals because only their fixed text is ever set.
            var numbersLiteral = itemView.FindViewById<TextView> (Resource.Id.flightObject_Numbers_Literal);
            numbersLiteral.Text = AppResources.Calendar_Deferred_General_Flight_Numbers_Literal;

            var registrationLiteral = itemView.FindViewById<TextView> (Resource.Id.registration_Literal);
            registrationLiteral.Text = AppResources.Calendar_Deferred_General_Registration_Literal;

            FlightNumbers = itemView.FindViewById<TextView>(Resource.Id.flight_numbersJoined);
            RegistrationValue = itemView.FindViewById<TextView> (Resource.Id.registration_Value);

            var seeDeferredButton = itemView.FindViewById<MaterialButton> (Resource.Id.seeDeferred_btn);
            seeDeferredButton.Text = AppResources.Calendar_Deferred_General_See_Deferreds_Button;
            // The checks run on each click because the context and adapter are known only after
            // binding. A context that is not a Deferred, or another adapter type, makes the tap do
            // nothing.
            seeDeferredButton.Click += (o, args) =>
            {
                if (!(DataContext is Deferred deferred))
                    return;

                if (!(BindingAdapter is DeferredsAdapter adapter))
                    return;

                adapter.NavigateToDeferredCommand.Execute(deferred);
            };

            // The bindings are deferred until a Deferred is bound, then follow whichever item the
            // reused holder shows.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FlightDeferredGeneralViewHolder, Deferred>();

                set.Bind(FlightNumbers)
                    .For(v => v.Text)
                    .To(vm => vm.JoinedFlightNumbers);

                set.Bind(RegistrationValue)
                    .For(v => v.Text)
                    .To(vm => vm.AircraftRegistration);

                set.Apply();
            });
        }

        #endregion
    }
}
