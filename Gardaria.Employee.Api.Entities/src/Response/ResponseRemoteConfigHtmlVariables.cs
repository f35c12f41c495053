/*
 * Wraps the list of ResponseHtmlVariable entries in one object.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseRemoteConfigHtmlVariables
    {
        public List<ResponseHtmlVariable> Variables { get; set; }
    }
}
