using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures.Models;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures
{
    /// <summary>
    /// Procedures list grouped under string section titles; every procedure is a tile that runs
    /// OnSelectedProcedure when tapped.
    /// </summary>
    public class ProceduresAdapter : StickyHeaderRecyclerAdapter<string, ProcedureItemViewModel>
    {
        #region Constructors

        public ProceduresAdapter(SectionCallback<string> sectionCallback, RecyclerSectionItemDecoration<string> headerDecoration)
            : base(sectionCallback, headerDecoration)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Run by a tile with its procedure when tapped.
        /// </summary>
        public IMvxCommand<ProcedureItemViewModel> OnSelectedProcedure { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override void BindItem(RecyclerView.ViewHolder holder, ProcedureItemViewModel item, int position)
        {
            if (!(holder is ProceduresViewHolder viewHolder))
                return;

            // Setting the data context runs the tile's delayed bindings.
            viewHolder.DataContext = item;
        }

        /// <inheritdoc />
        public override RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.item_procedure, itemBindingContext);

            // The tile reads the list's layout manager to know whether it is fully shown, so it
            // gets the recycler view that asks for it.
            return new ProceduresViewHolder(view, itemBindingContext, parent as RecyclerView);
        }

        #endregion
    }
}
