/*
 * Binds a flat list of Hil values with no section headers. It uses the same deferred HIL layout as
 * the sticky-header HIL list but a Hil2ViewHolder. Each holder gets its own binding context, and
 * binding sets the row's Hil as its DataContext.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities
{
    public class Hils2Adapter : MvxRecyclerAdapter
	{
		#region Methods

        /// <summary>
        /// Sealed, so subclasses cannot change how holders are made; viewType is ignored and every
        /// row uses the one layout.
        /// </summary>
        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, this.BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.layout_flight_deferred_hil, bindingContext);
            return new Hil2ViewHolder(view, bindingContext);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders of another type and items that are not Hil are left unbound.
            if (!(holder is Hil2ViewHolder hil2ViewHolder))
                return;


            //Get the item of adapter class
            var model = GetItem(position);

            //Check if the item is an header
            if (!(model is Hil hil))
                return;

            //Another type
            ApplyStyles(hil2ViewHolder, hil);
        }

        void ApplyStyles(Hil2ViewHolder viewHolder, Hil model)
        {
            viewHolder.DataContext = model;
        }

        #endregion
    }
}
