/*
 * Staff-side entity base that adds nothing, so all its fields come from BaseEntity.
 */
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Staff.Entities.DataModel.Base
{
    public class StaffBaseEntity : BaseEntity
    {
		
	}
}
