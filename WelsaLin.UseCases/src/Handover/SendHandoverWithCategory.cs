/*
 * Sends a handover after linking it to a category. ExecuteAsync loads the category list from the
 * repository and finds the category whose Code equals the text GetDescription returns for the
 * given Category value. It then sets the handover's CategoryId from the match and sends it. If
 * loading fails or no category matches, it returns an error before sending.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Handover;
using WelsaLin.Domain.Handover.Enum;

namespace WelsaLin.UseCases.Handover
{
    public class SendHandoverWithCategory
    {
        private readonly IHandoverRepository _handoverRepository;

        public SendHandoverWithCategory(IHandoverRepository handoverRepository)
        {
            _handoverRepository = handoverRepository;
        }

        public async Task<OperationResult<bool>> ExecuteAsync(Domain.Handover.ValueObject.Handover handover,
            Category category)
        {
            var getCategoriesResult = await _handoverRepository.GetCategories();
            if (!getCategoriesResult.IsSuccess)
            {
                return OperationResult<bool>.Error(getCategoriesResult.Errors);
            }

            var categoryFound =
                getCategoriesResult.Data.FirstOrDefault(c => c.Code == category.GetDescription());
            if (categoryFound == null)
            {
                return OperationResult<bool>.Error(new InvalidOperationException($"No handover category with code {category.GetDescription()}."));
            }
            // This changes the caller's handover object itself before it is sent.
            handover.CategoryId = categoryFound.Id;

            return await _handoverRepository.SendHandover(handover);
        }
    }
}
