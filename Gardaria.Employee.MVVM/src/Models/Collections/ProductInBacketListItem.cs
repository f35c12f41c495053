using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using StaffResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.MVVM.Models.Collections
{
    /// <summary>
    /// One line of the uniform shopping cart as the cart list shows it.
    /// </summary>
    public class ProductInBacketListItem : MvxNotifyPropertyChanged
    {
        public ProductInBasket ProductInBasket { get; }

        /// <summary>
        /// The line's quantity; it is the cart line's own Quantity, so a change here is what the
        /// cart saves.
        /// </summary>
        public int QuantityProduct
        {
            get => ProductInBasket.Quantity;
            set
            {
                if (ProductInBasket.Quantity == value)
                {
                    return;
                }

                ProductInBasket.Quantity = value;
                RaisePropertyChanged(nameof(QuantityProduct));
                RaisePropertyChanged(nameof(QuantityLessEnabledButton));
            }
        }

        /// <summary>
        /// The minus button takes a unit off only while the line keeps one; deleting the line is
        /// the delete button's job.
        /// </summary>
        public bool QuantityLessEnabledButton => QuantityProduct > 1;

        /// <summary>
        /// The product's points, written as its detail writes them.
        /// </summary>
        public string LabelPoints => $"{ProductInBasket.Points} {StaffResources.Uniformity_Points}";

        /// <summary>
        /// The product picture, for the preview; null when the line has no picture.
        /// </summary>
        public AttachmentFile Attachment { get; }

        public ProductInBacketListItem(ProductInBasket productInBasket)
        {
            ProductInBasket = productInBasket;
            Attachment = productInBasket.Image != null && productInBasket.Image.Length > 0
                ? AttachmentFile.FromByteArray($"{productInBasket.Name}.jpg", productInBasket.Image)
                : null;
        }
    }
}
