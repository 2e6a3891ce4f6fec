using System;
using System.Xml.Serialization;
using System.Linq.Expressions;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper
{
    public static class ExpressionUtilities
    {
        /// <summary>
        /// This is a helper method to return hard coded strings. Please only use for static properties, such as enumeration values.
        /// </summary>
        public static string GetPropertyName<TClass, TProperty>(Expression<Func<TClass, TProperty>> expression)
        {
            // A conversion to object or another boxed type wraps the member access in a Convert
            // node, so the operand is unwrapped first. Any body that is not a member access throws
            // InvalidCastException.
            var unaryExp = expression?.Body as UnaryExpression;

            if (unaryExp != null)
            {
                return ((MemberExpression)unaryExp.Operand).Member.Name;
            }

            // A null expression gives null here, not an exception.
            return ((MemberExpression)expression?.Body)?.Member.Name;
        }
        public static string GetPropertyName<TProperty>(Expression<Func<TProperty>> expression)
        {
            var unaryExp = expression?.Body as UnaryExpression;

            if (unaryExp != null)
            {
                return ((MemberExpression)unaryExp.Operand).Member.Name;
            }

            return ((MemberExpression)expression?.Body)?.Member.Name;
        }
        /// <summary>
        /// This is a helper method to return hard coded strings. Please only use for static properties, such as enumeration values.
        /// </summary>
        public static string GetPropertyName<TClass>(Expression<Func<TClass, object>> expression)
        {
            var unaryExp = expression?.Body as UnaryExpression;

            if (unaryExp != null)
            {
                return ((MemberExpression)unaryExp.Operand).Member.Name;
            }

            return ((MemberExpression)expression?.Body)?.Member.Name;
        }
    }
}
