/*
 * Lets a page declare which transition to use when pushed and when popped.
 */
using Gardaria.Employee.MVVM.Models.Enums;

namespace Gardaria.Employee.Forms.Contracts
{
    public interface IPageTransition
    {
        PageTransationEnum TransationTypePush { get; }

        PageTransationEnum TransationTypePop { get; }
    }
}
