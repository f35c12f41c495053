// Stand-in for Plugin.SharedTransitions: a value that tells its listeners when it changes.
using System.Collections.Generic;
using System.ComponentModel;

namespace Plugin.SharedTransitions.Shared.Utils
{
    public class ObservableProperty<T> : INotifyPropertyChanged
    {
        private T _value;

        public ObservableProperty(T initialValue)
        {
            _value = initialValue;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setting a different value raises PropertyChanged for "Value".
        /// </summary>
        public T Value
        {
            get { return _value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                {
                    return;
                }

                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }
    }
}
