/*
 * Holds a value and raises ValueChanged on every set, even when the new value equals the old one.
 */
using System;

namespace FeatureGenerics.ViewModel
{
    public class ViewModelValue<T>
    {
        private T value;

        public event Action ValueChanged;

        public T Value
        {
            get => value;
            set
            {
                this.value = value;
                ValueChanged?.Invoke();
            }
        }
    }
}
