/*
 * Maps line check qualifications between the domain value object and the view model in both
 * directions, and copies view models. Each collection overload returns null for a null input, and
 * otherwise runs the single-item overload for every element and builds a list right away. The two
 * sides name the same data differently: Name is Title, Pressed is IsSelected, and the domain Id is
 * a string where the model Id is an int.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.LineCheckModels;
using LineCheckQualificationDomain = WelsaLin.Domain.LineCheck.ValueObject.LineCheckQualification;
using LineCheckQualificationModel = Gardaria.Employee.Notify.MVVM.Models.LineCheckModels.LineCheckQualification;

namespace Gardaria.Employee.Notify.MVVM.Mappers.Reports.LineCheck
{
    /// <summary>
    /// All members are stateless static overloads named Convert or Clone, and C# picks the overload
    /// from the argument's type.
    /// </summary>
    public static class LineCheckQualificationMapper
    {
        #region To Models
        /// <summary>
        /// Convert Line Check Qualification Domain Objects To Models
        /// </summary>
        /// <param name="qualifications"></param>
        /// <returns></returns>
        public static IEnumerable<LineCheckQualificationModel> Convert(IEnumerable<LineCheckQualificationDomain> qualifications)
        {
            // A null collection gives null, not an empty list; an empty collection gives an empty
            // list.
            if (qualifications == null)
                return null;

            // ToList runs the conversion at once, so a bad Id throws here and not later during
            // enumeration; a null element becomes a null entry.
            return qualifications.Select(Convert).ToList();
        }

        /// <summary>
        /// Convert Line Check Qualification Domain Object To Model
        /// </summary>
        /// <param name="qualification"></param>
        /// <returns></returns>
        public static LineCheckQualificationModel Convert(LineCheckQualificationDomain qualification)
        {
            // A null item maps to null, which keeps null entries in place when called from the
            // collection overload.
            if (qualification == null)
                return null;

            // int.Parse throws when the domain Id is null or not an integer, for example "L1"; an
            // Id of "42" becomes 42.
            return new LineCheckQualificationModel
            {
                Id = int.Parse(qualification.Id),
                Code = qualification.Code,
                Title = qualification.Name,
                IsSelected = qualification.Pressed,
                Color = qualification.Color,
            };
        }
        #endregion

        #region To Entities
        /// <summary>
        /// Convert Line Check Qualification Models To Domain Objects
        /// </summary>
        /// <param name="qualifications"></param>
        /// <returns></returns>
        public static IEnumerable<LineCheckQualificationDomain> Convert(IEnumerable<LineCheckQualificationModel> qualifications)
        {
            // Null in gives null out, the same rule as the opposite direction.
            if (qualifications == null)
                return null;

            return qualifications.Select(Convert).ToList();
        }

        /// <summary>
        /// Convert Line Check Qualification Model To Domain Object
        /// </summary>
        /// <param name="qualification"></param>
        /// <returns></returns>
        public static LineCheckQualificationDomain Convert(LineCheckQualificationModel qualification)
        {
            // The integer Id is turned back into text, so "0042" read in as 42 comes back out as
            // "42".
            if (qualification == null)
                return null;

            // The builder sets the same five fields as the model-to-domain direction, with names
            // switched back to Name and Pressed.
            return new LineCheckQualificationDomain
            {
                Id = qualification.Id.ToString(),
                Code = qualification.Code,
                Name = qualification.Title,
                Pressed = qualification.IsSelected,
                Color = qualification.Color,
            };
        }
        #endregion

        #region Clone
        /// <summary>
        /// Clone
        /// </summary>
        /// <param name="qualifications"></param>
        /// <returns></returns>
        public static IEnumerable<LineCheckQualificationModel> Clone(IEnumerable<LineCheckQualificationModel> qualifications)
        {
            // A null list gives null; otherwise each element is cloned through the single-item
            // overload.
            if (qualifications == null)
                return null;

            return qualifications.Select(Clone).ToList();
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <param name="qualification"></param>
        /// <returns></returns>
        public static LineCheckQualificationModel Clone(LineCheckQualificationModel qualification)
        {
            // A new model instance is built, so changing IsSelected on the copy leaves the
            // original's selection unchanged.
            if (qualification == null)
                return null;

            return new LineCheckQualificationModel
            {
                Id = qualification.Id,
                Code = qualification.Code,
                Title = qualification.Title,
                IsSelected = qualification.IsSelected,
                Color = qualification.Color,
            };
        }
        #endregion
    }
}
