/*
 * Holds an error reply's type, title, numeric status, instance and trace id, plus the ErrorResult
 * list that ProblemExtensions forwards.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using WelsaLin.CrossCutting.ComponentModel;

namespace Gardaria.Employee.Notify.Api
{
    public class Problem
    {
        public string Type { get; set; }

        public string Title { get; set; }

        public int Status { get; set; }

        public string Instance { get; set; }

        public string TraceId { get; set; }

        public List<ErrorResult> Errors { get; set; }
    }
}
