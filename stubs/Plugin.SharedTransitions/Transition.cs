// Stand-in for Plugin.SharedTransitions: the attached properties that tag views for shared transitions.
using Xamarin.Forms;

namespace Plugin.SharedTransitions
{
    /// <summary>
    /// A view tagged with a Name is matched with the view of the same Name on the page navigated
    /// to. In a list, Group tells the items apart: only the views of the selected group take part.
    /// </summary>
    public static class Transition
    {
        public static readonly BindableProperty NameProperty = BindableProperty.CreateAttached("Name", typeof(string), typeof(Transition), null);

        public static readonly BindableProperty GroupProperty = BindableProperty.CreateAttached("Group", typeof(string), typeof(Transition), null);

        public static string GetName(BindableObject bindable) => (string)bindable.GetValue(NameProperty);

        public static void SetName(BindableObject bindable, string value) => bindable.SetValue(NameProperty, value);

        public static string GetGroup(BindableObject bindable) => (string)bindable.GetValue(GroupProperty);

        public static void SetGroup(BindableObject bindable, string value) => bindable.SetValue(GroupProperty, value);
    }
}
