/*
 * Filter model base with nullable date bounds. Clone uses MemberwiseClone, which shallow-copies
 * the runtime type, so subclass fields are copied too.
 */
using System;

namespace Gardaria.Employee.Staff.MVVM.Models.Base
{
    [Serializable]
    public class BaseFilterPageModel : IBaseFilterPageModel
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }

        public virtual IBaseFilterPageModel Clone()
        {
            return (IBaseFilterPageModel)MemberwiseClone();
        }
    }
}
