/*
 * Holds line check sections in a local store through the SqLiteRepository base class, and fetches
 * them from the notify API. API questions are turned into one LineCheckSections by
 * SectionsToEntity, and a local read takes the first stored row. A save replaces every stored row.
 * Before it does, it may append an extra section with code, id and sector set to "-1", copied from
 * the last section that has a question with more than two qualifications. Failures from the API
 * caller or the store come back as OperationResult errors.
 */
namespace WelsaLin.Services.Repositories.LineCheck
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Gardaria.Employee.BL.IManagement;
    using Gardaria.Employee.Notify.Api.Contracts;
    using Gardaria.Employee.Notify.Api.Entities.Extensions;

    using WelsaLin.CrossCutting.ComponentModel;
    using WelsaLin.Domain.LineCheck.ValueObject;
    using WelsaLin.Domain.LineCheck.Services;
    using WelsaLin.Services.Repositories.Base;

    public class LineCheckSectionsRepository : SqLiteRepository<LineCheckSections>, ILineCheckSectionsRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;

        public LineCheckSectionsRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        public async Task<OperationResult<LineCheckSections>> GetSectionsFromApiAsync()
        {
            OperationResult<List<Gardaria.Employee.Notify.Api.Entities.Response.ResponseLineCheckQuestion>> result = await
                _caller.ExecuteAsync(async (token) =>
                    await _api.GetLineCheckQuestionsAsync(token));

            // On failure the caller's errors are passed on unchanged. On success the question list
            // is folded into a single LineCheckSections.
            return result.IsSuccess ?
                OperationResult<LineCheckSections>.Success(result.Data.SectionsToEntity()) :
                OperationResult<LineCheckSections>.Error(result.Errors);
        }

        public async Task<OperationResult<LineCheckSections>> GetSectionsFromLocalAsync()
        {
            OperationResult<IEnumerable<LineCheckSections>> resultItems = await GetAllWithChildrenAsync();
            // Only the first stored row is used. An empty table yields LineCheckSections.Empty
            // rather than null, so callers need no null check.
            return resultItems.IsSuccess ?
                OperationResult<LineCheckSections>.Success(resultItems.Data.FirstOrDefault() ?? LineCheckSections.Empty) :
                OperationResult<LineCheckSections>.Error(resultItems.Errors);
        }

        public async Task<OperationResult<bool>> SaveSectionsAsync(LineCheckSections sections)
        {
            // Even an empty set clears the table and stores itself, so a later local read finds
            // this empty record. On this path the delete and insert results are not examined, and
            // Success(true) is returned.
            if (sections.IsEmpty)
            {
                await DeleteAllAsync();
                await InsertOrUpdateWithChildrenAsync(sections);
                return OperationResult<bool>.Success(true);
            }

            // We make a copy so we don't modify the original object
            LineCheckSection lastGroup = JsonConvert.DeserializeObject<LineCheckSection>(
                 JsonConvert.SerializeObject(
                     sections.LineCheckSectionList.LastOrDefault(c => c.Questions.Any(q => q.Qualifications.Count > 2))));

            // LastOrDefault gives null when no section has a question with more than two
            // qualifications. Newtonsoft serializes null as "null" and reads that back as null, so
            // no extra section is added.
            if (lastGroup != null)
            {
                // The copy's code, id and sector become "-1". The section it was cloned from keeps
                // its own values.
                lastGroup.Code = "-1";
                lastGroup.Id = "-1";
                lastGroup.Sector = "-1";

                // Only the first question in the copy with more than two qualifications is
                // renamed. Other questions keep their text.
                LineCheckQuestion question = lastGroup.Questions
                    .FirstOrDefault(q => q.Qualifications.Count > 2);
                if (question != null)
                {
                    question.QuestionText = "Global valoration";
                }

                // The copy is added to the caller's own sections object. Saving that same object
                // again would find the copy as the last matching section and append a second "-1"
                // section.
                sections.LineCheckSectionList.Add(lastGroup);
            }
            // The timestamp is written in UTC onto the same instance before it is stored.
            sections.LastUpdateUtc = DateTime.UtcNow;

            // Deleting first leaves only this set in the table. If the delete fails, nothing is
            // inserted and its errors are returned.
            OperationResult<bool> resultDelete = await DeleteAllAsync();
            if (!resultDelete.IsSuccess)
            {
                return OperationResult<bool>.Error(resultDelete.Errors);
            }

            OperationResult<DataBaseActionDataItem<LineCheckSections>> resultInsert = await InsertOrUpdateWithChildrenAsync(sections);
            return resultInsert.IsSuccess ?
                OperationResult<bool>.Success(true) : OperationResult<bool>.Error(resultInsert.Errors);
        }
    }
}
