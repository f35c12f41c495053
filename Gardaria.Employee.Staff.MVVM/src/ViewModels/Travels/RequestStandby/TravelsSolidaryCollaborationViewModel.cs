/*
 * Shows a solidary collaboration item received through navigation. Prepare stores it and raises
 * change notifications for the title, summary and detail, which all read straight from it.
 */
namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    using MvvmCross.ViewModels;
    using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby;
    using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
    using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

    public class TravelsSolidaryCollaborationViewModel : BaseStaffViewModel, IMvxViewModel<SolidaryCollaboration>, ITravelsSolidaryCollaborationViewModel
    {
        /// <summary>
        /// Set only in Prepare; all three properties dereference it.
        /// </summary>
        private SolidaryCollaboration _inputParameter;

        public string SolidaryCollaborationTitle => this._inputParameter.Title;

        public string SolidaryCollaborationResumen => this._inputParameter.Resumen;

        /// <summary>
        /// Rewrites each image source that begins with a root-relative path into an absolute
        /// news-image URL; only sources written with a preceding space match.
        /// </summary>
        public string SolidaryCollaborationDetalle => this._inputParameter.Detalle.Replace(" src=\"/", " src=\"https://news.example/News.WebAPI/api/news?imageUrl=/");

        public void Prepare(SolidaryCollaboration parameter)
        {
            this._inputParameter = parameter;
            this.RaisePropertiesChanged(new[] { nameof(this.SolidaryCollaborationTitle), nameof(this.SolidaryCollaborationResumen), nameof(this.SolidaryCollaborationDetalle) });
        }
    }
}
