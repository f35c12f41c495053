/*
 * Renders legend entries for calendar activities using the item_hop_legend_gray layout and a
 * LegendViewHolder. Binding checks the holder and item types, sets the activity as the data
 * context and tints the legend frame with the activity's color string through a shared converter
 * instance.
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
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Hop;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities
{
    /// <summary>
    ///     The legends adapter.
    /// </summary>
    public class LegendsAdapter : MvxRecyclerAdapter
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
            // BindingContext is dereferenced directly here, so it must be set before any holder is
            // created, or this throws a NullReferenceException.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.item_hop_legend_gray, itemBindingContext);

            return new LegendViewHolder(view, itemBindingContext);
        }

        /// <inheritdoc />
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is LegendViewHolder)) return;

            var viewHolder = (LegendViewHolder)holder;

            object rawItem = GetItem(position);

            // Items that are not Activity instances are skipped, so a recycled holder keeps
            // showing its previous item.
            if (!(rawItem is Activity)) return;

            var crewModel = (Activity)rawItem;

            ApplyStyles(viewHolder, crewModel);
        }

        /// <summary>
        ///     Apply the style to the view holder.
        /// </summary>
        /// <param name="viewHolder">The view holder.</param>
        /// <param name="model">The model.</param>
        private void ApplyStyles(LegendViewHolder viewHolder, Activity model)
        {
            viewHolder.DataContext = model;

            // The converter result is cast straight to Color, so the cast throws if the converter
            // returns any other type for this string.
            var color = (Color)_colorConverter.Convert(model.Color, typeof(Color), null, CultureInfo.CurrentCulture);

            // Mutate detaches this frame's drawable state so the tint stays on this row. A missing
            // background means no tint is applied.
            var drawable = (GradientDrawable)viewHolder.FrameLegend.Background?.Mutate();
            drawable?.SetColor(color);
        }

        #endregion
    }
}
