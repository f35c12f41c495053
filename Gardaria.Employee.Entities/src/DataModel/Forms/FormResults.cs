/*
 * Stores the answers of a named form. SQLiteNetExtensions' TextBlob attribute saves the Results
 * dictionary in the ResultsBlobbed text column and reads it back from there.
 */
using System.Collections.Generic;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Entities.DataModel.Forms
{
    public class FormResults : BaseEntity
    {
        public string FormName { get; set; }

        /// <summary>
        /// Starts false unless set.
        /// </summary>
        public bool RememberMeData {get;set;}=false;

        [TextBlob("ResultsBlobbed")]
        public Dictionary<string,object> Results { get; set; }

        public string ResultsBlobbed { get; set; }
    }
}
