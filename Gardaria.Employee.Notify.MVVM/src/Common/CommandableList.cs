/*
 * An observable collection of CommandableItem wrappers, so bound views see additions and removals.
 */
using System.Collections.ObjectModel;

namespace Gardaria.Employee.Notify.MVVM.Common
{

    public class CommandableList<T> : ObservableCollection<CommandableItem<T>>
    {
    }
}
