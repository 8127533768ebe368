using System;
using Newtonsoft.Json;

namespace QuareTix.V2
{
    /// <summary>
    /// A value with change notification; only the value is saved.
    /// </summary>
    public class UaBinding<T>
    {
        private T value;

        public event Action<T> onValueChanged;

        /// <summary>
        /// Setting the value, as loading saved data does, notifies the listeners.
        /// </summary>
        public T Value
        {
            get => value;
            set => SetValue(value);
        }

        public static UaBinding<T> Create(T initial, Action<T> onChange)
        {
            var binding = new UaBinding<T> { value = initial };
            binding.onValueChanged += onChange;
            return binding;
        }

        public static UaBinding<T> CreateConst(T value) => new UaBinding<T> { value = value };

        public void SetValue(T newValue)
        {
            value = newValue;
            onValueChanged?.Invoke(newValue);
        }
    }
}
