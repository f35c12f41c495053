/*
 * Message from one sender, whose id is a string, to an array of int recipient crew ids.
 */
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    public class SendMessageRequest
    {
        public string FromCrewId { get; set; }
        public int[] ToCrewIds { get; set; }
        public string Subject { get; set; }
        public string MessageBody { get; set; }
    }
}
