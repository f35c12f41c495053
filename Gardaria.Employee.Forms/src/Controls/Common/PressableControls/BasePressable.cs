/*
 * A pressable view. The tap recognizer added in the constructor calls Tap, which may flip Pressed,
 * then calls the OnTapped hook, then runs Command. Pressed is a two-way bindable property, and its
 * change callback forwards each new value to OnPressedChanged. A subclass therefore redraws in one
 * place, whether Pressed changed from a tap or from a binding. Through IPressable, Value is read
 * and written as a string.
 */
using System;
using System.Windows.Input;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common.PressableControls
{
    /// <summary>
    /// A view that is pressed or not and turns over when tapped, then runs
    /// <see cref="Command"/> with <see cref="CommandParameter"/>. An <see cref="Unselectable"/>
    /// item that is pressed stays pressed when tapped (the command still runs).
    /// </summary>
    public class BasePressable : ContentView, IPressable
    {
        /// <summary>
        /// Two-way, so the flip made by a tap is written back to the bound source. The callback
        /// runs only when the value really changes, because setting an equal value raises no
        /// change.
        /// </summary>
        public static readonly BindableProperty PressedProperty = BindableProperty.Create(nameof(Pressed),
                                                                                          typeof(bool),
                                                                                          typeof(BasePressable),
                                                                                          false,
                                                                                          BindingMode.TwoWay,
                                                                                          propertyChanged: (bindable, oldValue, newValue) => ((BasePressable)bindable).OnPressedChanged((bool)newValue));

        /// <summary>
        /// Two-way, so a value set through the IPressable string setter also reaches the bound
        /// source.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value),
                                                                                        typeof(object),
                                                                                        typeof(BasePressable),
                                                                                        null,
                                                                                        BindingMode.TwoWay);

        /// <summary>
        /// Off by default, so a plain item toggles on and off with each tap.
        /// </summary>
        public static readonly BindableProperty UnselectableProperty = BindableProperty.Create(nameof(Unselectable),
                                                                                               typeof(bool),
                                                                                               typeof(BasePressable),
                                                                                               false);

        /// <summary>
        /// Null by default, in which case a tap only flips Pressed and calls OnTapped.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command),
                                                                                          typeof(ICommand),
                                                                                          typeof(BasePressable),
                                                                                          null);

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter),
                                                                                                   typeof(object),
                                                                                                   typeof(BasePressable),
                                                                                                   null);

        public BasePressable()
        {
            // Tap is public, so code can also trigger the same sequence without a gesture.
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => Tap();
            GestureRecognizers.Add(tap);
        }

        public bool Pressed
        {
            get => (bool)GetValue(PressedProperty);
            set => SetValue(PressedProperty, value);
        }

        /// <summary>
        /// The value the item stands for.
        /// </summary>
        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// A null Value reads as null. Writing stores the string itself, so after a write Value
        /// holds a string whatever type it held before.
        /// </summary>
        string IPressable.Value
        {
            get => Value?.ToString();
            set => Value = value;
        }

        public bool Unselectable
        {
            get => (bool)GetValue(UnselectableProperty);
            set => SetValue(UnselectableProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// What a tap does: turns the item over (unless it is pressed and unselectable), calls
        /// <see cref="OnTapped"/>, then runs the command. Nothing happens while disabled.
        /// </summary>
        public void Tap()
        {
            // While disabled, the tap leaves Pressed unchanged, does not call OnTapped and does
            // not run the command.
            if (!IsEnabled)
            {
                return;
            }

            // For example: not pressed becomes pressed whatever Unselectable is. Pressed and
            // selectable becomes not pressed. Pressed and unselectable stays pressed. The command
            // runs in all three cases.
            if (!(Pressed && Unselectable))
            {
                // The setter raises the change callback at once, so OnPressedChanged has run
                // before OnTapped sees the new state.
                Pressed = !Pressed;
            }

            OnTapped();

            // CanExecute is asked with the same parameter that Execute gets. If it says no, the
            // flip above has already happened and is not undone.
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }

        /// <summary>
        /// Called after each change of Pressed, to redraw the item.
        /// </summary>
        protected virtual void OnPressedChanged(bool pressed)
        {
        }

        /// <summary>
        /// Called on each tap, after Pressed has been turned over.
        /// </summary>
        protected virtual void OnTapped()
        {
        }
    }
}
