/*
 * Converts Functionality entities into procedure item view models, one at a time or as an
 * observable collection, copying only the code and the procedure type code.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures.Models;
using WelsaLin.Domain.Permissions.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Procedures.Map
{
    public static class ProcedureMapper
    {
        public static ProcedureItemViewModel
            ToModel(this Functionality entity)
        {
            // A missing ProcedureType leaves the type code null, which also gives the item a null
            // type title.
            return new ProcedureItemViewModel {Code = entity.Code, ProcedureTypeCode = entity.ProcedureType?.Code};
        }

        public static MvxObservableCollection<ProcedureItemViewModel> ToModel(this IEnumerable<Functionality> entity)
        {
            return entity.Select(e => e.ToModel()).ToMvxObservableCollection();
        }
    }
}
