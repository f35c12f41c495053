/*
 * Base filter contract: an optional from date and to date, plus Clone, which returns another
 * IBaseFilterPageModel.
 */
using System;

namespace Gardaria.Employee.Staff.MVVM.Models.Base
{
    public interface IBaseFilterPageModel
    {
        DateTime? FromDate { get; set; }
        DateTime? ToDate { get; set; }
        IBaseFilterPageModel Clone();
    }
}
