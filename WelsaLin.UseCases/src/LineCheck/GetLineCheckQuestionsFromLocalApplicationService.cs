/*
 * Reads the line check sections through the repository's GetSectionsFromLocalAsync and returns
 * that result unchanged. It makes no API call, saves nothing, and adds no fallback to empty
 * sections.
 */
using System;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.LineCheck.Services;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace WelsaLin.UseCases.LineCheck
{
    public class GetLineCheckQuestionsFromLocalApplicationService
    {
        readonly ILineCheckSectionsRepository _sectionsRepository;

        public GetLineCheckQuestionsFromLocalApplicationService(ILineCheckSectionsRepository sectionsRepository)
        {
            _sectionsRepository = sectionsRepository;
        }
        
        public async Task<OperationResult<LineCheckSections>> ExecuteAsync()
        {
            return await _sectionsRepository.GetSectionsFromLocalAsync();
        }
    }
}
