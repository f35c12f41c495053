/*
 * Declares one mapping from a list of QuestionSimRequest request objects to a list of SimQuestion
 * data models.
 */
namespace Gardaria.Employee.Notify.Converter.IRequestConverter
{
    using System.Collections.Generic;

    using Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest;
    using Gardaria.Employee.Notify.Entities.DataModel;

    public interface IAnswerSimRequestConverter
    {
        List<SimQuestion> Convert(List<QuestionSimRequest> list);
    }
}
