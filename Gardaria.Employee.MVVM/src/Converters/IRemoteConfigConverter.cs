/*
 * Mapping contract that turns remote configuration data into MVVM models. Forms and sections come
 * from two source shapes, the RemoteConfig types and the ResponseRemoteConfig types. Both form
 * overloads yield FormModel, and both section overloads yield SectionModel. Suggestions, HTML
 * variables and Usabilla keys each have one mapping of their own.
 */
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Entities.DataModel.Usabilla;
using Gardaria.Employee.MVVM.Models.Base;
using Gardaria.Employee.MVVM.Models.Forms;
using Gardaria.Employee.MVVM.Models.RemoteConfig;

namespace Gardaria.Employee.MVVM.Converters
{
    public interface IRemoteConfigConverter
    {
        FormModel ConvertRemoteConfigToFromModel(RemoteConfigForm remoteConfigForm);

        SectionModel ConvertRemoteConfigToSectionModel(RemoteConfigSection remoteConfigForm);

        FieldModel ConvertRemoteConfigToFieldModel(RemoteConfigField remoteConfigForm);

        Suggestion ConvertResponseSuggestionToSuggestion(ResponseSuggestion responseSuggestion);

        /// <summary>
        /// This is the response-side twin of the form conversion above. Fields have only the
        /// RemoteConfig source shape.
        /// </summary>
        FormModel ConvertResponseRemoteConfigToFromModel(ResponseRemoteConfigForm remoteConfigForm);

        SectionModel ConvertResponseRemoteConfigToSectionModel(ResponseRemoteConfigSection remoteConfigSection);

        HtmlVariable ConvertResponseHtmlVariableToHtmlVariable(ResponseHtmlVariable responseHtmlVariable);

        UsabillaKey ConvertRemoteConfigUsabillaKeyToUsabillaKey(RemoteConfigUsabillaKey remoteConfigUsabillaKey);
    }
}
