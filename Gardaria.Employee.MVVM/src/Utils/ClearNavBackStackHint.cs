/*
 * Defines a presentation hint that carries no bundle, only its type.
 */
using MvvmCross.ViewModels;

namespace Gardaria.Employee.MVVM.Utils
{
    public class ClearNavBackStackHint : MvxPresentationHint
    {
        public ClearNavBackStackHint()
            : base((MvxBundle)null)
        {
        }
    }
}
