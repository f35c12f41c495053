/*
 * Lets a tapped cart item open an options popup whose action removes that item's stock quantity
 * through the view model, and passes the send button to the view model's continue step.
 */
using System;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.Entities.Uniformity;
using Gardaria.Employee.Staff.Forms.DataTemplates.Uniformity;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Popups.Uniformity.Actions;
using Gardaria.Employee.Staff.Forms.ViewModels.Uniformity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniformityShoppingCartPage : BaseStaffPage
    {
        /// <summary>
        /// Set when an item is selected and read later by RemoveItem when the popup runs its
        /// action.
        /// </summary>
        private IListStaffTemplate _itemSelected;

        async void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // If clearing SelectedItem below raises this event again, the selection is empty
                // and this check makes that call do nothing.
                if (e.CurrentSelection?.Count > 0)
                {
                    _itemSelected = e.CurrentSelection[0] as IListStaffTemplate;
                    var page = new UniformityOptionsBuyPopupAction()
                    {
                        MakeAction = RemoveItem
                    };
                    await ShowPopup(page);
                }
            }
            finally
            {
                if (sender is CollectionView collectionView)
                {
                    // Clears the selection so the same item can be tapped again, even if showing
                    // the popup throws.
                    collectionView.SelectedItem = null;
                }
            }
        }

        private async void RemoveItem()
        {
            // A wrong context type, a wrong item type or a missing stock id skips removal
            // silently.
            if (BindingContext is UniformityShoppingCartViewModel model &&
                _itemSelected is UniformityTemplateItem itemSelected &&
                itemSelected.IdProductStock.HasValue)
            {
                await model.RemoveUniformity(itemSelected.IdProductStock.Value, itemSelected.Quantity);
            }
        }

        async void OnOrderSend(object sender, EventArgs e)
        {
            if (BindingContext is UniformityShoppingCartViewModel viewModel)
            {
                await viewModel.ContinueAsync();
            }
        }
    }
}
