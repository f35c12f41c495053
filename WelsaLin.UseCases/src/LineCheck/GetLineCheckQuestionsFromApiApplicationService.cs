/*
 * Downloads the line check sections from the API and saves them locally. The returned result keeps
 * the download's success flag and errors.
 */
using System;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.LineCheck.Services;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace WelsaLin.UseCases.LineCheck
{
    public class GetLineCheckQuestionsFromApiApplicationService
    {
        readonly ILineCheckSectionsRepository _sectionsRepository;

        public GetLineCheckQuestionsFromApiApplicationService(ILineCheckSectionsRepository sectionsRepository)
        {
            _sectionsRepository = sectionsRepository;
        }
        
        public async Task<OperationResult<LineCheckSections>> ExecuteAsync()
        {
            var sectionsResult = await _sectionsRepository.GetSectionsFromApiAsync();

            // When the download fails, LineCheckSections.Empty replaces Data. The empty sections
            // are still passed to SaveSectionsAsync, and they are what the caller receives.
            if (sectionsResult.IsSuccess == false)
            {
                sectionsResult.Data = LineCheckSections.Empty;
            }

            await _sectionsRepository.SaveSectionsAsync(sectionsResult.Data);

            return sectionsResult;
        }
    }
}
