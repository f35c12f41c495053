/*
 * Binds a sticky-header list whose item rows are Deferred values, all shown with one general
 * deferred layout. The base adapter supplies the sections through the section callback and header
 * decoration, so this class only creates item holders and binds them. Each holder gets its own
 * binding context when created, and binding makes the row's Deferred that holder's DataContext.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities
{
    public class DeferredsAdapter : StickyHeaderRecyclerAdapter<string, Deferred>
    {
        #region Enums

        #endregion

        #region Properties

        public IMvxCommand<Deferred> NavigateToDeferredCommand { get; set; }

        #endregion

        #region Constructors

        public DeferredsAdapter(SectionCallback<string> sectionCallback,
            RecyclerSectionItemDecoration<string> headerDecoration) :
            base(sectionCallback, headerDecoration)
        {
        }

        


        #endregion

        #region Methods

        /// <summary>
        /// Ignores the passed item and reads the row again with GetItem; a holder of another type,
        /// or a row that is not a Deferred such as a header, is left unbound.
        /// </summary>
        public override void BindItem(RecyclerView.ViewHolder holder, Deferred item, int position)
        {
            if (!(holder is FlightDeferredGeneralViewHolder generalDeferredViewHolder))
                return;


            //Get the item of adapter class
            var model = GetItem(position);

            //Check if the item is an header
            if (!(model is Deferred deferred))
                return;

            //Another type
            ApplyStyles(generalDeferredViewHolder, deferred, position);
        }
        
        public override RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent,
            int viewType)
        {
            // Each holder gets a fresh binding context on the parent's context, reusing the
            // adapter's layout inflater holder only when the adapter has a binding context.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            // viewType is not consulted, so every item row uses this layout.
            var view = InflateViewForHolder(parent, Resource.Layout.layout_flight_deferred_general_item, bindingContext);

            return new FlightDeferredGeneralViewHolder(view, bindingContext);
        }

        static void ApplyStyles(FlightDeferredGeneralViewHolder viewHolder, Deferred model, int position)
        {
            viewHolder.DataContext = model;
        }

        #endregion
    }
}
