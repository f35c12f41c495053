namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Common
{
    /// <summary>
    /// Marks a view holder as a behaviour cell, built by BehavioursAdapter from the
    /// behaviour_item_cell layout through a (View, IMvxAndroidBindingContext) constructor.
    /// </summary>
    public interface IBehaviourViewHolder
    {
    }
}
