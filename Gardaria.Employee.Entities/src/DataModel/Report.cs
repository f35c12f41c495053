/*
 * Defines a report template: title and image resources, version, allowed roles, ordering, grouping
 * and subreport links. Roles and ParentsId are lists serialized into text columns, and Sections
 * are child ReportSection rows linked through their ReportId foreign key.
 */
using System.Collections.Generic;
using System.Linq;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Entities.DataModel
{
    public class Report : BaseEntity
    {
        /// <summary>
        /// Both flags start true, so a report built in code has them on until they are cleared.
        /// </summary>
        public Report()
        {
            this.CanReset = true;
            this.IsEnabledWithoutConnection = true;
        }

        public string TitleResource { get; set; }
        public string ImageResource { get; set; }
        public string Version { get; set; }
        
        [TextBlob(nameof(RolesBlobbed))]
        public List<string> Roles { get; set; }

        public string RolesBlobbed { get; set; }
        
        public int Order { get; set; }

        public bool HasSubreports { get; set; }
        public bool IsSubreport { get; set; }

        public string Group { get; set; }

        [TextBlob(nameof(ParentsIdBlob))]
        public List<string> ParentsId { get; set; }

        public string ParentsIdBlob { get; set; }

        public SubReportTypeEnum SubReportType { get; set; }

        public string TextNavigationButton { get; set; }

        /// <summary>
        /// CascadeOperation.All lets SQLite-Net Extensions insert, read and delete the sections
        /// together with the report when its recursive methods are used.
        /// </summary>
        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public IEnumerable<ReportSection> Sections { get; set; }

        public string Description { get; set; }

        public string Value { get; set; }

        public bool CanReset { get; set; }
        public bool IsEnabledWithoutConnection { get; set; }
    }
}
