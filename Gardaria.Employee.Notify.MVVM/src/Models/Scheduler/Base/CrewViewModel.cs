/*
 * Holds bindable crew member details shared by the flight, ground and simulator crew types, and
 * offers static factories that copy domain crew records into the ground and simulator subclasses.
 * Each setter uses SetProperty, so a change is raised only when the value differs. HasPhoto and
 * HasCategories are computed on each read from the backing fields and raise no change of their
 * own. The factories turn an empty Photo into null and fall back between two license fields when
 * building simulator crew.
 */
using System;
using System.Linq;
using MvvmCross.ViewModels;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.GroundActivity;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.SimActivity;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Ground;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Simulator;

namespace Gardaria.Employee.Notify.MVVM.Models.Scheduler.Base
{
    public class CrewViewModel : MvxNotifyPropertyChanged
    {
        int _crewId;
        string _email;
        string _fullName;
        string _name;
        string _phone;
        string _photo;
        DateTime? _photoUpdateDate;
        string _rankCode;
        int? _rankCodeId;
        string _trainingCode;
        string _category;
        string _role;
        string _description;
        string _base;
        string _component;
        string _fullLicenses;

        /// <summary>
        /// True for any non-null photo string with at least one character. Setting Photo raises
        /// only "Photo", so a binding on this property picks up the new value only when it is
        /// refreshed.
        /// </summary>
        public bool HasPhoto
        {
            get => _photo != null && _photo.Any();
        }
        public int CrewId
        {
            get => _crewId;
            set => SetProperty(ref _crewId, value, "CrewId");
        }
        public string Photo
        {
            get => _photo;
            set => SetProperty(ref _photo, value, "Photo");
        }
        public DateTime? PhotoUpdateDate
        {
            get => _photoUpdateDate;
            set => SetProperty(ref _photoUpdateDate, value, "PhotoUpdateDate");
        }
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value, "Name");
        }
        public string FullName
        {
            get => _fullName;
            set => SetProperty(ref _fullName, value, "FullName");
        }
        public string RankCode
        {
            get => _rankCode;
            set => SetProperty(ref _rankCode, value, "RankCode");
        }
        public int? RankCodeId
        {
            get => _rankCodeId;
            set => SetProperty(ref _rankCodeId, value, "RankCodeId");
        }
        public string TrainingCode
        {
            get => _trainingCode;
            set => SetProperty(ref _trainingCode, value, "TrainingCode");
        }
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value, "Email");
        }
        public string Phone
        {
            get => _phone;
            set => SetProperty(ref _phone, value, "Phone");
        }
        /// <summary>
        /// True when Category is neither null nor empty; like HasPhoto, it has no change
        /// notification tied to Category.
        /// </summary>
        public bool HasCategories
        {
            get => !String.IsNullOrEmpty(_category);
        }
        public string Category
        {
            get => _category;
            set => SetProperty(ref _category, value, "Category");
        }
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
        public string Component
        {
            get => _component;
            set => SetProperty(ref _component, value, "Component");
        }
        public string FullLicenses
        {
            get => _fullLicenses;
            set => SetProperty(ref _fullLicenses, value, "FullLicenses");  
        }

        /// <summary>
        /// Builds a ground crew item field by field; TrainingCode, RankCodeId, Component and
        /// FullLicenses stay unset. Because the initializer targets CrewGroundActivityViewModel,
        /// Role and Base go into that class's own properties, which hide the ones declared here.
        /// </summary>
        public static CrewGroundActivityViewModel ToModel(CrewGroundActivityDetail model)
        {
            return new CrewGroundActivityViewModel()
            {
                CrewId = model.CrewId,
                Name = model.Name,
                FullName = model.FullName,
                RankCode = model.RankCode,
                Email = model.Email,
                Phone = model.PhoneNumber,
                Role = model.Role,
                Base = model.Base,
                Category = model.Category,
                PhotoUpdateDate = model.PhotoUpdateDate,
                Photo = String.IsNullOrEmpty(model.Photo) ? null : model.Photo
            };
        }
        /// <summary>
        /// Builds a simulator crew item. Category comes from LSCCategory, and Role and Component
        /// fill the properties that CrewSimViewModel declares itself. FullLicenses is taken first,
        /// then License, then an empty string: a null FullLicenses with License "A320" gives
        /// "A320", and both empty give "". In both factories an empty Photo becomes null, so Photo
        /// is either null or non-empty.
        /// </summary>
        public static CrewSimViewModel ToModel(CrewSimulatorDetail model)
        {
            return new CrewSimViewModel()
            {
                CrewId = model.CrewId,
                Name = model.Name,
                FullName = model.FullName,
                RankCode = model.RankCode,
                Email = model.Email,
                Phone = model.PhoneNumber,
                Role = model.Role,
                Base = model.Base,
                Component = model.Component,
                FullLicenses = String.IsNullOrEmpty(model.FullLicenses) 
                    ? String.IsNullOrEmpty(model.License) ?
                    "" :
                    model.License 
                    : model.FullLicenses,
                Category = model.LSCCategory,
                PhotoUpdateDate = model.PhotoUpdateDate,
                Photo = string.IsNullOrEmpty(model.Photo) ? null : model.Photo
            };
        }
    }
}
