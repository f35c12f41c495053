/*
 * Adds its own Role and Base, with separate backing fields; through this type they hide the base
 * class's properties of the same names.
 */
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.Base;

namespace Gardaria.Employee.Notify.MVVM.Models.Scheduler.GroundActivity
{
    public class CrewGroundActivityViewModel : CrewViewModel
    {
        string _base, _role;

        public string Role
        {
            get => _role;
            set => SetProperty(ref _role, value, "Role");
        }
        public string Base
        {
            get => _base;
            set => SetProperty(ref _base, value, "Base");
        }
    }
}
