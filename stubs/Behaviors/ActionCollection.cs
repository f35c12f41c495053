// Stand-in for Behaviors.Forms: the actions of a behaviour, as set from XAML.
namespace Behaviors
{
    /// <summary>
    /// The actions a behaviour runs, in the order they were added.
    /// </summary>
    public class ActionCollection : BindableObjectCollection
    {
    }
}
