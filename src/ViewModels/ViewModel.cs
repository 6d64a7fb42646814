/*
 * Property setters pass their backing field to SetValue, which compares, assigns, raises
 * PropertyChanged under the caller's property name and then runs the optional callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyteno.Emaroo.ViewModels
{
    /// <summary>
    /// Base for all view models: raises PropertyChanged, and runs a change callback only when a
    /// value really changed.
    /// </summary>
    public abstract class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return SetValue(ref field, value, null, propertyName);
        }

        protected bool SetValue<T>(ref T field, T value, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            // A value equal by the type's default comparer leaves the field as it is, raises
            // nothing and returns false.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            // The event comes before the callback, so the callback runs with the field already
            // updated and listeners already notified.
            RaiseChanged(propertyName);
            onChanged?.Invoke();
            return true;
        }

        protected void RaiseChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
