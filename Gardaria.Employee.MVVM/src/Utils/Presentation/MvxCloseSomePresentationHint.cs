/*
 * Defines a presentation hint with no bundle that carries one settable string naming a view model
 * target.
 */
using MvvmCross.ViewModels;

namespace Gardaria.Employee.MVVM.Utils.Presentation
{
    public class MvxCloseSomePresentationHint : MvxPresentationHint
    {
        public string ViewModelToGo { get; set; }

        public MvxCloseSomePresentationHint(string viewModelToGo) : base((MvxBundle)null)
        {
            ViewModelToGo = viewModelToGo;
        }
    }
}
