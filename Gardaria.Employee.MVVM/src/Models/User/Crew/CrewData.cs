/*
 * Bindable crew member record holding an id, names, base, email, role, check, phone and a list of
 * training qualification ids. Each public property wraps a private backing property and raises
 * change notification on every assignment, naming the property by expression rather than by
 * string.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.MVVM.Models.User.Crew
{
    public class CrewData : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// The backing stores are private auto-properties; writing them directly skips the
        /// notification that the public wrappers raise.
        /// </summary>
        private int _crewId { get; set; }
        private string _name { get; set; }
        private string _fullName { get; set; }
        private string _base { get; set; }
        private string _email { get; set; }
        private string _role { get; set; }
        private string _check { get; set; }
        private string _phone { get; set; }
        private List<int> _trainingQualifications { get; set; }

        public int CrewId { get { return _crewId; } set { _crewId = value; RaisePropertyChanged(() => CrewId); } }
        public string Name { get { return _name; } set { _name = value; RaisePropertyChanged(() => Name); } }
        public string FullName { get { return _fullName; } set { _fullName = value; RaisePropertyChanged(() => FullName); } }
        public string Base { get { return _base; } set { _base = value; RaisePropertyChanged(() => Base); } }
        public string Email { get { return _email; } set { _email = value; RaisePropertyChanged(() => Email); } }
        public string Role { get { return _role; } set { _role = value; RaisePropertyChanged(() => Role); } }
        public string Check { get { return _check; } set { _check = value; RaisePropertyChanged(() => Check); } }
        public string Phone { get { return _phone; } set { _phone = value; RaisePropertyChanged(() => Phone); } }
        /// <summary>
        /// Replacing the list notifies, but adding to or removing from the existing List raises
        /// nothing, since List&lt;int&gt; has no change events.
        /// </summary>
        public List<int> TrainingQualifications { get { return _trainingQualifications; } set { _trainingQualifications = value; RaisePropertyChanged(() => TrainingQualifications); } }
    }
}
