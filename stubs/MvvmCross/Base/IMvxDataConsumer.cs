// Stand-in for MvvmCross: an object that carries a data context (a view, a binding context).
namespace MvvmCross.Base
{
    /// <summary>
    /// Holds the object its bindings read from, usually a view model.
    /// </summary>
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }
}
