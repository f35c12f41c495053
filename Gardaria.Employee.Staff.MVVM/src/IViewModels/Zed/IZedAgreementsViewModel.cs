/*
 * Exposes the ZED agreements URL as a read-only string.
 */
namespace Gardaria.Employee.Staff.MVVM.IViewModels.Zed
{
    public interface IZedAgreementsViewModel
    {
        string ZEDUrl { get; }
    }
}
