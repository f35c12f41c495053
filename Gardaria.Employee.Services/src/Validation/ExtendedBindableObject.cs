/*
 * Raises property change notifications using a name taken from a lambda such as () => Value, so
 * renaming a property keeps the notification in step.
 */
using System;
using System.Linq.Expressions;
using Xamarin.Forms;

namespace Gardaria.Employee.Services.Validation
{
    public abstract class ExtendedBindableObject : BindableObject
    {
        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var name = GetMemberInfo(property).Name;
            OnPropertyChanged(name);
        }

        private System.Reflection.MemberInfo GetMemberInfo(Expression expression)
        {
            MemberExpression memberExpression;

            var lambdaExpression = (LambdaExpression)expression;

            // A conversion wraps the member in a UnaryExpression. A body that is not a member
            // access makes the cast throw.
            if (lambdaExpression.Body is UnaryExpression unaryExpression)
            {
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
            {
                memberExpression = (MemberExpression)lambdaExpression.Body;
            }

            return memberExpression.Member;
        }

    }
}
