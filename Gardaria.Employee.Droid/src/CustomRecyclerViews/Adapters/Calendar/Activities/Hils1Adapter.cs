/*
 * Binds a sticky-header list whose item rows are Hil values, each inflated from the deferred HIL
 * layout. Sections come from the section callback and header decoration handed to the base
 * adapter. Each item holder is built with its own binding context, and binding makes the row's Hil
 * the holder's DataContext.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities
{
    public class Hils1Adapter : StickyHeaderRecyclerAdapter<string, Hil>
    {
        #region Enums

        #endregion

        #region Properties

        #endregion

        #region Constructors

        public Hils1Adapter(SectionCallback<string> sectionCallback,
            RecyclerSectionItemDecoration<string> headerDecoration) :
            base(sectionCallback, headerDecoration)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the row again with GetItem instead of using the passed item. A holder that is not
        /// a Hil1ViewHolder, or a row that is not a Hil such as a header, is skipped.
        /// </summary>
        public override void BindItem(RecyclerView.ViewHolder holder, Hil item, int position)
        {
            if (!(holder is Hil1ViewHolder hil1ViewHolder))
                return;


            //Get the item of adapter class
            var model = GetItem(position);

            //Check if the item is an header
            if (!(model is Hil hil))
                return;

            //Another type
            ApplyStyles(hil1ViewHolder, hil, position);
        }
        
        public override RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent,
            int viewType)
        {
            // A fresh binding context per holder, on the parent's context and with the adapter's
            // inflater holder when the adapter has a binding context.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.layout_flight_deferred_hil, bindingContext);

            return new Hil1ViewHolder(view, bindingContext);
        }

        /// <summary>
        /// The position is not used; the only styling is the data context assignment, which feeds
        /// the layout's bindings.
        /// </summary>
        static void ApplyStyles(Hil1ViewHolder viewHolder, Hil model, int position)
        {
            viewHolder.DataContext = model;
        }

        #endregion
    }
}
