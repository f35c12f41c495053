/*
 * Adds sending fields to BaseEntity: a send state, the time of the last send attempt and a
 * completed flag, none of them set by the constructor.
 */
using System;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Entities.DataModel.Base
{
    /// <summary>
    /// Base entity
    /// </summary>
    public class SyncBaseEntity : BaseEntity
    {
        #region Constructors
        public SyncBaseEntity()
        {
        }
        #endregion
        #region Properties
      
        /// <summary>
        /// State starts at 0, which is SendingStateEnum.All rather than Pending, until it is set.
        /// </summary>
        public SendingStateEnum State { get; set; }
        public DateTime LastSendingTry { get; set; }
        public bool Completed { get; set; }
        #endregion
    }
}
