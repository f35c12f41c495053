/*
 * Converts line check sections in both directions between domain and app models, and clones app
 * sections. Each collection overload passes its elements to the matching single-section overload.
 * Each single-section overload copies Code, SectionName and Sector, and hands the questions to
 * LineCheckQuestionMapper.
 */
using System.Collections.Generic;
using System.Linq;
using DomainLineCheck = WelsaLin.Domain.LineCheck.ValueObject;
using AppLineCheck = Gardaria.Employee.Notify.MVVM.Models.LineCheckModels;

using Gardaria.Employee.Notify.MVVM.Extensions;

namespace Gardaria.Employee.Notify.MVVM.Mappers.Reports.LineCheck
{
    public static class LineCheckSectionMapper
    {
        #region Domain to APP

        public static IEnumerable<AppLineCheck.LineCheckSection> Convert(IEnumerable<DomainLineCheck.LineCheckSection> sections)
        {

            // Null input gives null rather than an empty list, and a null section gives a null
            // entry; the result is built eagerly.
            return sections?.Select(Convert)?.ToList();

        }

        public static AppLineCheck.LineCheckSection Convert(DomainLineCheck.LineCheckSection section)
        {

            // Questions become an ObservableCollection on the app side and a List on the domain
            // side.
            return section != null ? new AppLineCheck.LineCheckSection
            {
                Code = section.Code,
                SectionName = section.SectionName,
                Sector = section.Sector,
                Questions = LineCheckQuestionMapper.Convert(section.Questions)?.ToObservableCollection(),
            } : null;

        }

        #endregion

        #region APP to Domain

        public static IEnumerable<DomainLineCheck.LineCheckSection> Convert(IEnumerable<AppLineCheck.LineCheckSection> sections)
        {

            return sections?.Select(Convert)?.ToList();

        }

        public static DomainLineCheck.LineCheckSection Convert(AppLineCheck.LineCheckSection section)
        {

            return section != null ? new DomainLineCheck.LineCheckSection
            {
                Code = section.Code,
                SectionName = section.SectionName,
                Sector = section.Sector,
                Questions = LineCheckQuestionMapper.Convert(section.Questions)?.ToList(),
            } : null;

        }

        #endregion

        #region Clone

        public static IEnumerable<AppLineCheck.LineCheckSection> Clone(IEnumerable<AppLineCheck.LineCheckSection> sections)
        {

            return sections?.Select(Clone)?.ToList();

        }

        public static AppLineCheck.LineCheckSection Clone(AppLineCheck.LineCheckSection section)
        {

            // The clone is a new section with a new questions collection, so adding or removing
            // questions in it leaves the original's collection unchanged.
            return section != null ? new AppLineCheck.LineCheckSection
            {
                Code = section.Code,
                SectionName = section.SectionName,
                Sector = section.Sector,
                Questions = LineCheckQuestionMapper.Clone(section.Questions)?.ToObservableCollection(),
            } : null;

        }

        #endregion
    }
}
