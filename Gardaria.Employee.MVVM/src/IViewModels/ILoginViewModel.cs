using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.IViewModels
{
    /// <summary>
    /// The sign-in screen: the e-mail the user signs in with, checked before anything is sent,
    /// and the command that signs in and opens the user's home screen.
    /// </summary>
    public interface ILoginViewModel : IMvxViewModel
    {
        ValidatableObject<string> Email { get; }

        IMvxAsyncCommand CmdTryLogin { get; }
    }
}
