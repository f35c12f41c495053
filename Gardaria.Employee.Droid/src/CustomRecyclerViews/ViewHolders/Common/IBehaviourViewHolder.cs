using Gardaria.Employee.Droid.Controls.Pressables.Container;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Common
{
    /// <summary>
    /// Marks a view holder as a behaviour cell, built by BehavioursAdapter from the
    /// behaviour_item_cell layout through a (View, IMvxAndroidBindingContext) constructor; the
    /// adapter hands its answers collection the command run when an answer is picked.
    /// </summary>
    public interface IBehaviourViewHolder
    {
        PressableScrollableCollection Answers { get; }
    }
}
