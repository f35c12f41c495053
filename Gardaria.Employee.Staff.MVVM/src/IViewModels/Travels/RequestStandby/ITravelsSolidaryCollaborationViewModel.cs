/*
 * Exposes three read-only strings for a view to bind: the collaboration title plus the Resumen and
 * Detalle texts.
 */
namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby
{
    public interface ITravelsSolidaryCollaborationViewModel
    {
        string SolidaryCollaborationTitle { get; }
        string SolidaryCollaborationResumen { get; }
        string SolidaryCollaborationDetalle { get; }
    }
}
