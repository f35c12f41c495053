/*
 * Serves SIM questions from a local repository and refills it from the notify API.
 * GetSIMAnswersAsync reads the repository and calls RefreshAsync only when it is empty.
 * RefreshAsync fetches through the inherited _apiCaller and _apiNotify, converts the response and
 * replaces the stored list with Reset. ResetAsync exposes that same Reset call for callers who
 * supply the list themselves.
 */
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Converter.IRequestConverter;
using Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementSIMAnswers : ManagementNotifyBase, IManagementSIMAnswers, IRefreshManagement
    {
        private readonly ISIMAnswersRepository _simAnswersRepostiory;

        private readonly IAnswerSimRequestConverter _answerSimConverter;
        
        /// <summary>
        /// Both dependencies come from the MvvmCross IoC container, so they must be registered
        /// before this class is built.
        /// </summary>
        public ManagementSIMAnswers()
        {
            _simAnswersRepostiory = Mvx.IoCProvider.Resolve<ISIMAnswersRepository>();

            _answerSimConverter = Mvx.IoCProvider.Resolve<IAnswerSimRequestConverter>();
        }

        /// <summary>
        /// Nothing refreshes the store ahead of the report, so an empty store is filled from the
        /// API the first time the questions are asked for.
        /// </summary>
        public async Task<List<SimQuestion>> GetSIMAnswersAsync()
        {
            var answers = await _simAnswersRepostiory.GetAnswers();
            // If the refresh also yields no questions, the second read is empty too, and that
            // empty list is returned without another try.
            if (answers.Count == 0)
            {
                await RefreshAsync();
                answers = await _simAnswersRepostiory.GetAnswers();
            }

            return answers;
        }

        public async Task ResetAsync(List<SimQuestion> answers)
        {
            await _simAnswersRepostiory.Reset(answers);
        }

        public async Task RefreshAsync()
        {
            var request = await _apiCaller.ExecuteAsync(async token =>
            {
                return await _apiNotify.GetSimQuestionsAsync(token);
            });

            var convert = _answerSimConverter.Convert(request);

            await _simAnswersRepostiory.Reset(convert);
        }
    }

}
