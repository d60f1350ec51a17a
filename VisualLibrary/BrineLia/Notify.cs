/*
 * Base for change-notifying objects. A setter passes a lambda such as () => Foreground, and the
 * member name is read from the expression tree. The three virtual OnPropertyChanged overloads
 * chain expression, name, event args and event, so a subclass can step in at any stage.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace BrineLia
{
    /// <summary>Base of the view models: raises PropertyChanged by a property expression.</summary>
    [Serializable]
    public partial class Notify : INotifyPropertyChanged
    {
        /// <summary>
        /// The handlers are left out of serialization, so subscribers are not serialized along with
        /// the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Some handler listens to PropertyChanged.</summary>
        public bool isPropertyChanged { get { return PropertyChanged != null; } }

        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            return GetMemberName(property.Body);
        }

        public static string GetPropertyName<TObj, T>(Expression<Func<TObj, T>> property)
        {
            return GetMemberName(property.Body);
        }

        private static string GetMemberName(Expression body)
        {
            // A cast that wraps the member, as when a value-type property is read through
            // Func<object>, is unwrapped first.
            if (body is UnaryExpression unary)
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member.Name;
            // A string constant, as in () => "Columns", serves as the name; a constant of any
            // other type gives null.
            if (body is ConstantExpression constant)
                return constant.Value as string;
            throw new ArgumentException("The expression is not a property access.");
        }

        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(GetPropertyName(property));
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // With no listener attached, nothing is raised.
            PropertyChanged?.Invoke(this, e);
        }
    }
}
