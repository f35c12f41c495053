using MvvmCross.ViewModels;

namespace Gardaria.Employee.MVVM.IoC.Tasks
{
    /// <summary>
    /// A monitored background task, whatever its result type.
    /// </summary>
    public interface ITaskMonitor
    {
    }

    /// <summary>
    /// Task monitor that also exposes the typed result; covariant, so a monitor of a derived result
    /// fits where a base one is expected.
    /// </summary>
    public interface ITaskMonitor<out TResult> : ITaskMonitor
    {
        TResult Result { get; }
    }
}
