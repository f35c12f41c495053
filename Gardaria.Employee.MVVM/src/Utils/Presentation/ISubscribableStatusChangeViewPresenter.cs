/*
 * MvvmCross presenter that exposes its current PresentationStatus and raises an event carrying
 * each new status.
 */
using System;
using MvvmCross.Presenters;

namespace Gardaria.Employee.MVVM.Utils.Presentation
{
    public interface ISubscribableStatusChangeViewPresenter : IMvxViewPresenter
    {
        event EventHandler<PresentationStatus> OnPresentationStatusChanged;

        PresentationStatus PresentationStatus { get; }
    }
}
