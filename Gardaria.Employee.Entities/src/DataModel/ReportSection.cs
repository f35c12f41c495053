/*
 * Groups report fields under a titled, ordered section of a Report, with layout and collapse
 * settings. Fields are child ReportField rows, cascaded with the section.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;

namespace Gardaria.Employee.Entities.DataModel
{
    public class ReportSection : BaseEntity
    {
        [ForeignKey(typeof(Report))]
        public string ReportId { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string Description { get; set; }
        public bool IsScrollable { get; set; }
        public string HelpResourceName { get; set; }
        public bool HasSpecialCollapasable { get; set; }
        public bool IsSubsection { get; set; }
        /// <summary>
        /// Border and visibility start on.
        /// </summary>
        public bool HasBorder { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public bool DefaultCollapsed { get; set; }
        /// <summary>
        /// Stays null until IsCollapsed is set, so the section follows DefaultCollapsed: with
        /// DefaultCollapsed true and no set it reads true, and after setting false it reads false.
        /// </summary>
        private bool? isCollapsed { get; set; }
        public bool IsCollapsed
        {
            get
            {
                return isCollapsed ?? DefaultCollapsed;
            }
            set
            {
                isCollapsed = value;
            }
        }

        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<ReportField> Fields { get; set; }
       

        /// <summary>
        /// Assigns and returns a new 32-digit GUID without hyphens ('N' format), replacing any
        /// existing Id.
        /// </summary>
        public string GenerateId()
        {
            Id = Guid.NewGuid().ToString("N");
            return Id;
        }


    }
}
