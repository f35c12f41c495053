/*
 * Holds one process-wide string property, starting empty, that any code can read or replace;
 * nothing here synchronizes access to it.
 */
using System.Diagnostics.CodeAnalysis;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting.ComponentModel;

namespace Gardaria.Employee.MVVM.Utils
{
    public static class BaseUtils
    {
        public static string _oldActivity { get; set; } = string.Empty;
    }
}
