/*
 * Bindable model for a pressable item, holding a value, a command, and pressed and unselectable
 * flags.
 */
using MvvmCross.ViewModels;
using System.Windows.Input;

namespace Gardaria.Employee.Forms.Contracts.Controls
{
    public class PressableItem : MvxNotifyPropertyChanged, Gardaria.Employee.Services.IModels.Pressables.IPressable
    {
        public bool Pressed { get; set; }
        public bool Unselectable { get; set; }

        private string _value;

        /// <summary>
        /// Only Value tells bindings it changed; SetProperty raises no event when the new value
        /// equals the old one.
        /// </summary>
        public string Value { 
            get => _value;
            set => SetProperty(ref _value, value);
        }

        public ICommand Command { get; set; }
    }
}
