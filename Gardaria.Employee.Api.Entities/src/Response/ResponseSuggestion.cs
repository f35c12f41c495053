/*
 * Holds one suggestion entry, used in a field's Suggestions_ES and Suggestions_EN collections.
 */
namespace Gardaria.Employee.Api.Entities.Response
{
    public class ResponseSuggestion
    {
        public string Text { get; set; }
    }
}
