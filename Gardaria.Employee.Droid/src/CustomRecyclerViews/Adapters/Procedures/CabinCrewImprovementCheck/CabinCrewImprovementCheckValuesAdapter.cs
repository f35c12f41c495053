using System;
using System.Collections.Generic;
using MvvmCross.Binding;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using Android.Content;
using Android.Views;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinCrewImprovementCheck;

using Android.Widget;

using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck
{
    /// <summary>
    ///     The Cabin Crew Improvement Check values adapter.
    /// </summary>
    public class CabinCrewImprovementCheckValuesAdapter : MvxRecyclerAdapter
    {
        #region Constants

        /// <summary>
        ///     The header type.
        /// </summary>
        private const int HeaderType = 0;

        /// <summary>
        ///     The question view type.
        /// </summary>
        private const int QuestionType = 1;

        #endregion

        #region Fields

        /// <summary>
        ///     The original source collection.
        /// </summary>
        private MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>> _originalSource;

        #endregion
        #region Properties

        /// <summary>
        ///     Gets/Sets the on value rating command.
        /// </summary>
        public IMvxCommand OnValueRating { get; set; }

        /// <summary>
        ///     Gets/Sets the original source collection.
        /// </summary>
        public MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>> OriginalSource
        {
            get { return _originalSource; }
            set
            {
                // The grouped collection is kept as given, while the adapter shows a flattened
                // copy; later changes to the grouped collection do not reach the rows until this
                // setter runs again.
                _originalSource = value;
                // ToUniqueList yields header strings and QuestionModel items in one list, which
                // GetItemViewType tells apart by type.
                IList<object> sourceList = value.ToUniqueList();
                ItemsSource = sourceList;
            }
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Every holder gets its own binding context, so a bound row does not share bindings
            // with its siblings.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            RecyclerView.ViewHolder returnedHolder;
            switch (viewType)
            {
                case HeaderType:
                    returnedHolder = CreateHeaderViewHolder(parent, itemBindingContext);
                    break;
                case QuestionType:
                    returnedHolder = CreateQuestionViewHolder(parent, itemBindingContext);
                    break;
                default:

                    // Only the two types from GetItemViewType reach here, so an unknown type
                    // points to an item mapping that was missed.
                    throw new Exception($"Unknown view type {viewType} in {GetType().Name}");
            }

            return returnedHolder;
        }

        /// <inheritdoc />
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            object rawItem = GetItem(position);

            // The check is on the holder type, not the item; any other holder is treated as a
            // header and its item is cast to string, giving null text for a non-string item.
            if (holder is CabinCrewImprovementCheckValueViewHolder viewHolder)
            {
                OnBindQuestionViewHolder(viewHolder, rawItem as QuestionModel);
                return;
            }

            OnBindHeaderViewHolder(holder, rawItem as string);
        }

        /// <inheritdoc />
        public override int GetItemViewType(int position)
        {
            object rawItem = GetItem(position);

            // Anything that is not a QuestionModel, including null, becomes a header row.
            return rawItem is QuestionModel ? QuestionType : HeaderType;
        }

        /// <summary>
        ///     Creates a header representation for the items.
        /// </summary>
        /// <param name="parent">The parent view.</param>
        /// <param name="itemBindingContext">The binding context.</param>
        /// <returns></returns>
        private static RecyclerView.ViewHolder CreateHeaderViewHolder(ViewGroup parent, MvxAndroidBindingContext itemBindingContext)
        {
            // Header rows are plain TextViews built in code, with no layout or bindings; their
            // text is set directly when bound.
            var view = new TextView(parent.Context);
            view.SetTextAppearance(Resource.Style.Text_Caption);
            // The padding is in raw pixels, not dp, so the gap varies with screen density.
            view.SetPadding(0, 0, 0, 16);

            return new MvxRecyclerViewHolder(view, itemBindingContext);
        }

        /// <summary>
        ///     Creates a question representation for the items.
        /// </summary>
        /// <param name="parent">The parent view.</param>
        /// <param name="itemBindingContext">The binding context.</param>
        /// <returns></returns>
        private RecyclerView.ViewHolder CreateQuestionViewHolder(ViewGroup parent, MvxAndroidBindingContext itemBindingContext)
        {
            var view = InflateViewForHolder(parent, Resource.Layout.item_cabin_crew_improvement_check_value, itemBindingContext);

            return new CabinCrewImprovementCheckValueViewHolder(view, itemBindingContext);
        }

        /// <summary>
        ///     Event that occurs when the adapter creates a header holder.
        /// </summary>
        /// <param name="holder">The view holder.</param>
        /// <param name="header">The header name.</param>
        private static void OnBindHeaderViewHolder(RecyclerView.ViewHolder holder, string header)
        {
            // The cast holds because CreateHeaderViewHolder always uses a TextView as the item
            // view.
            var textView = (TextView) holder.ItemView;
            textView.Text = header;
        }

        /// <summary>
        ///     Event that occurs when the adapter creates a question holder.
        /// </summary>
        /// <param name="holder">The view holder.</param>
        /// <param name="model">The view model.</param>
        private static void OnBindQuestionViewHolder(CabinCrewImprovementCheckValueViewHolder holder, QuestionModel model)
        {
            // Setting the DataContext drives the bindings from the inflated question layout.
            holder.DataContext = model;
        }

        #endregion
    }
}
