/*
 * Free-entry sub-question with an order, a visibility flag and an optional default.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class FacilityFreeQuestionRequest
    {
        public int Id { get; set; }
        public int QuestionId { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Must be null or an integer string, since the mapper parses it with int.Parse.
        /// </summary>
        public string DefaultValue { get; set; }
        public bool IsVisible { get; set; }
        public FacilityFreeAnswerRequest Answer { get; set; }
    }
}
