/*
 * Base for INotifyPropertyChanged types. Every Set overload funnels into the string-named Set,
 * which writes through the ref field only when the value differs and then raises PropertyChanged.
 * Every RaisePropertyChanged overload funnels into the protected virtual one, so overriding that
 * method intercepts all notifications. Property names come from the caller member name or from a
 * property expression.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure
{
    [DataContract]
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Called from a setter, CallerMemberName supplies that property's name. For example,
        /// Set(ref _name, value) inside property Name, with _name "a" and value "b", stores "b",
        /// raises Name and returns true; with value "a" it returns false and raises nothing.
        /// </summary>
        public bool Set<T>(ref T oldValue, T newValue, [CallerMemberName] string propertyName = null!)
        {
            return Set(propertyName, ref oldValue, newValue);
        }

        public bool Set<T>(Expression<Func<T>>? propertyNameExpression, ref T oldValue, T newValue)
        {
            return Set(ExpressionUtilities.GetPropertyName(propertyNameExpression), ref oldValue, newValue);
        }

        public bool Set<TClass, TProp>(
            Expression<Func<TClass, TProp>>? propertyNameExpression,
            ref TProp oldValue,
            TProp newValue)
        {
            return Set(ExpressionUtilities.GetPropertyName(propertyNameExpression), ref oldValue, newValue);
        }

        public virtual bool Set<T>(string propertyName, ref T oldValue, T newValue)
        {
            // object.Equals handles null on either side and compares value types by value after
            // boxing; types that override Equals decide equality themselves.
            if (object.Equals(oldValue, newValue))
            {
                return false;
            }

            oldValue = newValue;
            RaisePropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }

        public void RaisePropertyChanged([CallerMemberName] string propertyName = null!)
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public void RaisePropertyChanged(Expression<Func<object?>> propertyNameExpression)
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(ExpressionUtilities.GetPropertyName(propertyNameExpression)));
        }

        public void RaisePropertyChanged<TClass>(Expression<Func<TClass, object?>> propertyNameExpression)
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(ExpressionUtilities.GetPropertyName(propertyNameExpression)));
        }

        protected virtual void RaisePropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }

        public void RaiseAllPropertiesChanged()
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));
        }
    }
}
