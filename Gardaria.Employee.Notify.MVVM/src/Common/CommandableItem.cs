/*
 * Pairs a value with named MvvmCross commands that each run a caller-supplied action on that
 * value, so one bound row can expose its own commands. ToCommandableList wraps every element of a
 * sequence this way, sharing one action dictionary, and collects them in an observable
 * CommandableList.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.MVVM.Common
{
    public class CommandableItem<T>
    {
        public CommandableItem(T item, Dictionary<string, Action<T>> actions)
        {
            Item = item;

            // With null or empty actions, both _actions and Commands stay null rather than empty,
            // so bindings must allow a null dictionary.
            if (actions == null || actions.Count <= 0)
                return;

            _actions = actions;

            // Each command captures this item, so running the "X" command calls
            // actions["X"](item).
            Commands = _actions.ToDictionary(
                pair => pair.Key,
                pair => new MvxCommand(() => pair.Value.Invoke(item)));
        }

        public T Item { get; }

        public Dictionary<string, MvxCommand> Commands { get; }

        readonly Dictionary<string, Action<T>> _actions;

        public bool Equals(CommandableItem<T> other) => Item.Equals(other.Item);

        /// <summary>
        /// Items made by this conversion carry no actions, so their Commands is null.
        /// </summary>
        public static implicit operator CommandableItem<T>(T item) => new CommandableItem<T>(item);

        CommandableItem(T item) => Item = item;
    }

    public static class CommandableExtensions
    {
        public static CommandableList<T> ToCommandableList<T>(this IEnumerable<T> list,
            Dictionary<string, Action<T>> commands)
        {
            var commandableList = new CommandableList<T>();

            foreach (var item in list)
                commandableList.Add(new CommandableItem<T>(item, commands));

            return commandableList;
        }

    }
}
