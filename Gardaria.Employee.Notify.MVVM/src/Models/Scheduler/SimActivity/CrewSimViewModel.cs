/*
 * Adds simulator crew fields: its own Role and Component, which hide the base ones when accessed
 * through this type, plus a license list and a formatted license string. The shared factory leaves
 * Licenses and FormatedLicenses unset, so both stay null until assigned.
 */
using System.Collections.Generic;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.Base;

namespace Gardaria.Employee.Notify.MVVM.Models.Scheduler.SimActivity
{
    public class CrewSimViewModel : CrewViewModel
    {
        string _role;
        string _component;
        string _formatedLicenses;
        List<string> _licenses;

        public string Role
        {
            get => _role;
            set => SetProperty(ref _role, value, "Role");
        }
        public string Component
        {
            get => _component;
            set => SetProperty(ref _component, value, "Component");
        }
        public List<string> Licenses
        {
            get => _licenses;
            set => SetProperty(ref _licenses, value, "Licenses");
        }
        public string FormatedLicenses
        {
            get => _formatedLicenses;
            set => SetProperty(ref _formatedLicenses, value, "FormatedLicenses");
        }
    }
}
