/*
 * Holds the binding shared by both management request lists. It creates the status, color and
 * default-text converters once per adapter and fills the photo, status, check-in, request time and
 * rank fields of each row. Subclasses call BindItem first and then add their own fields. Their
 * holders must derive from AdditionalCrewManagementViewHolder for the cast to succeed.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Converters;
using MvvmCross.Exceptions;
using Gardaria.Employee.Droid.Converters;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew.Base;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.AdditionalCrew;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew.Base
{
    public abstract class AdditionalCrewManagementAdapter : StickyHeaderRecyclerAdapter<KeyFlightAdditionalCrew, Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew>
    {
        /// <summary>
        /// These converters are shared with subclasses; the old-request adapter uses the
        /// default-text converter for its seat field.
        /// </summary>
        protected readonly StringToColorConverter AdditionalCrewStateToColorConverter;
        protected readonly AdditionalCrewStateToStringResourceConverter StatusConverter;
        protected readonly StringOrDefaultValueConverter StringOrDefaultValueConverterConverter;

        public AdditionalCrewManagementAdapter(
            SectionCallback<KeyFlightAdditionalCrew> itemDecoration,
            RecyclerSectionItemDecoration<KeyFlightAdditionalCrew> headerDecoration) : base(itemDecoration,
            headerDecoration)
        {
            this.StringOrDefaultValueConverterConverter = new StringOrDefaultValueConverter();
            this.AdditionalCrewStateToColorConverter = new StringToColorConverter();
            this.StatusConverter = new AdditionalCrewStateToStringResourceConverter();
        }

        public override void BindItem(RecyclerView.ViewHolder holder, Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew item, int position)
        {
            var viewHolder = (AdditionalCrewManagementViewHolder)holder;

            // The separator is hidden for the last entry of ItemsSource and for an entry followed
            // by a KeyFlightAdditionalCrew key, and shown otherwise; for [K1, A, B, K2, C], A
            // shows it while B and C hide it.
            var displaySeparator = false;

            if (position == this.ItemsSource.Count() - 1)
            {
                displaySeparator = true;
            }
            else
            {
                // In this branch position is below the last index, so position + 1 is in range.
                var nextItem = this.ItemsSource.ElementAt(position + 1);
                if (nextItem is KeyFlightAdditionalCrew)
                {
                    displaySeparator = true;
                }
            }

            // The crew photo is handed over as a Base64 string.
            viewHolder.PhotoImageView.Base64Source = item.Crew.Photo;
            // Invisible keeps the separator's space in the layout.
            viewHolder.Separator.Visibility = displaySeparator ? ViewStates.Invisible : ViewStates.Visible;

            viewHolder.StatusText.Text = this.StatusConverter.Convert(item.Status.Code, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture).ToString();
            viewHolder.StatusHeader.Text = Notify.Resources.AppResources.AdditionalCrewList_State;

            viewHolder.CheckIn.Text = item.Crew.Chequeo;
            viewHolder.CheckInHeader.Text = Notify.Resources.AppResources.AdditionalCrewManagement_CheckIn;

            viewHolder.RequestTime.Text = item.CreatedOnUtc;
            viewHolder.RequestTimeHeader.Text = Notify.Resources.AppResources.AdditionalCrewManagement_RequestTime;

            viewHolder.RankCrewId.Text = item.Crew.RankCrewId;
            viewHolder.RankCrewIdHeader.Text = Notify.Resources.AppResources.AdditionalCrewManagement_RankCrewId;

            // The status color string is converted to an Android color and applied to the circle's
            // own mutated drawable, so other views sharing it keep their color; the background
            // must be a GradientDrawable for the cast.
            var color = (Android.Graphics.Color)this.AdditionalCrewStateToColorConverter.Convert(item.Status.Color, typeof(Android.Graphics.Color), null, System.Globalization.CultureInfo.CurrentCulture);
            ((Android.Graphics.Drawables.GradientDrawable)viewHolder.Circle.Background?.Mutate())?.SetColor(color);
        }
    }
}
