// Stand-in for Behaviors.Forms: what a behaviour runs when its event fires.
namespace Behaviors
{
    /// <summary>
    /// An action run by <see cref="EventHandlerBehavior"/> with the event's sender and arguments.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Runs the action; returns false when it had nothing to run.
        /// </summary>
        bool Execute(object sender, object parameter);
    }
}
