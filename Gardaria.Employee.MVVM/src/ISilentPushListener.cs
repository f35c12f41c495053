/*
 * Callback contract that receives a silent push payload of type T, constrained to SilentPushBase.
 */
using MvvmCross;
using Gardaria.Employee.MVVM.Models.SilentPush.Base;

namespace Gardaria.Employee.MVVM
{
    public interface ISilentPushListener<T> where T : SilentPushBase
    {
        void OnSilentPushRecived(T type);
    }
}
