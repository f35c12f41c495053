/*
 * Wraps a uniformity category for a selectable list. Category and IsSelected raise change
 * notifications through MvvmCross SetProperty, which notifies only when the new value differs from
 * the stored one.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.Models.Uniformity
{
    public class CategoryListItem : MvxNotifyPropertyChanged
    {
        #region Fields

        private CategoryResponse _category;
        private bool _isSelected;

        #endregion

        #region Public properties

        public CategoryResponse Category
        {
            get
            {
                return this._category;
            }
            set
            {
                SetProperty(ref _category, value);
            }
        }
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                SetProperty(ref _isSelected, value);
            }
        }
        /// <summary>
        /// Reads Category.Name on each access, so Category must be non-null. Replacing Category
        /// notifies only Category, not CategoryName.
        /// </summary>
        public string CategoryName => Category.Name;

        #endregion

        public CategoryListItem(CategoryResponse category)
        {
            this.Category = category;
        }
    }
}
