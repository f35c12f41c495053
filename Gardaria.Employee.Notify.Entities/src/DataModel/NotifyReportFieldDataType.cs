/*
 * Extends ReportFieldDataType with three more field type codes, 1001, 1002 and 1003, for
 * trajectory, drawing and signature-pad fields.
 */
using System;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class NotifyReportFieldDataType : ReportFieldDataType
    {
        public const Int32 Trajectory = 1001;
        public const Int32 Draw = 1002;
        public const Int32 DrawSignaturePad = 1003;
    }
}
