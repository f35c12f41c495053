using System.Windows.Input;

namespace Gardaria.Employee.Services.IModels.Pressables
{
    /// <summary>
    /// Basic interface to define a pressable 
    /// </summary>
    public interface IPressable
    {
        /// <summary>
        /// Boolean value wich defines if the pressable is in pressed state
        /// </summary>
        bool Pressed { get; set; }

        /// <summary>
        /// Boolean value wich defines if the pressable is unselectable.
        /// </summary>
        bool Unselectable { get; set; }

        /// <summary>
        /// Pressable string value
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Pressable command.
        /// </summary>
        ICommand Command { get; set; }
    }
}
