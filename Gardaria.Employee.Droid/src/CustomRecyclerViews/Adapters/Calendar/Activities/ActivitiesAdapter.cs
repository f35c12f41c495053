/*
 * Shows calendar activities as RecyclerView rows, each built from the item_activity layout with
 * its own binding context. Binding skips any holder or item of the wrong type. Otherwise it sets
 * the holder's time zone label and data context, and tints the row's time frame with the
 * activity's color string, which one shared converter turns into a color.
 */
using System;
using System.Globalization;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using MvvmCross.Binding;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using Gardaria.Employee.Droid.Converters;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities;

using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.Domain.Calendar.ValueObject.Settings;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities
{
    /// <summary>
    ///     The activities adapter.
    /// </summary>
    public class ActivitiesAdapter : MvxRecyclerAdapter
    {
        #region Fields

        /// <summary>
        ///     The converter instance.
        /// </summary>
        private readonly StringToColorConverter _colorConverter = new StringToColorConverter();

        #endregion

        #region Methods

        /// <inheritdoc />
        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each row gets its own binding context. If the adapter has no BindingContext yet,
            // null is passed as the inflater holder instead of throwing.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.item_activity, itemBindingContext);

            return new ActivityViewHolder(view, itemBindingContext);
        }

        /// <inheritdoc />
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // A holder of another type, or an item that is not an Activity, is left untouched and
            // keeps whatever it showed before.
            if (!(holder is ActivityViewHolder)) return;

            var viewHolder = (ActivityViewHolder)holder;

            object rawItem = GetItem(position);

            if (!(rawItem is Activity)) return;

            var crewModel = (Activity)rawItem;

            ApplyStyles(viewHolder, crewModel);
        }

        /// <summary>
        ///     Apply the style to the view holder.
        /// </summary>
        /// <param name="viewHolder">The view holder.</param>
        /// <param name="model">The model.</param>
        private void ApplyStyles(ActivityViewHolder viewHolder, Activity model)
        {
            // A Utc setting is shown with the Iberian zone's description, and any other zone shows
            // its own description.
            viewHolder.CalendarTimeZoneSetting = CalendarSettings.TimeZone == CalendarTimeZone.Utc ? CalendarTimeZone.Iberian.GetDescription() : CalendarSettings.TimeZone.GetDescription();
            viewHolder.DataContext = model;

            var color = (Color)_colorConverter.Convert(model.Color, typeof(Color), null, CultureInfo.CurrentCulture);

            // Mutate gives this row its own drawable state, so the tint does not recolor other
            // views that share the same background. A null background skips the tint, and a
            // background that is not a GradientDrawable makes the cast throw.
            var drawable = (GradientDrawable)viewHolder.FrameTime.Background?.Mutate();
            drawable?.SetColor(color);
        }

        #endregion
    }
}
