/*
 * Describes a whole remote-config form with ES/EN title, description and button texts, a numeric
 * FormType, a RememberData flag, an optional creation date, and fields both inside Sections and
 * listed directly. The form has no SetMaxAmount, so a cap reaches fields only through each section
 * or field.
 */
using System;
using System.Collections.Generic;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseRemoteConfigForm
    {
        public List<ResponseRemoteConfigSection> Sections { get; set; }
        public List<ResponseRemoteConfigField> Fields { get; set; }
        public string Title_ES { get; set; }
        public string Title_EN { get; set; }
        public string Description_ES { get; set; }
        public string Description_EN { get; set; }
        public string SaveButtonText_ES { get; set; }
        public string SaveButtonText_EN { get; set; }
        public string SubmitButtonText_ES { get; set; }
        public string SubmitButtonText_EN { get; set; }
        public int FormType { get; set; }
        public bool RememberData { get; set; }
        public DateTime? CreatedDate { get; set; }
    }
}
