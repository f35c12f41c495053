/*
 * Turns remote form definitions into the view-model graph of FormModel, SectionModel and
 * FieldModel, with each item wrapped in a ValidatableObject that carries its validation rules.
 * There are two parallel paths: one for the RemoteConfig* types and one for the Response* API
 * types, which also casts raw values to enums and converts suggestions and signature points. On
 * both paths, form conversion calls section conversion, both call field conversion, and field
 * conversion calls itself for the nested fields in DynamicsFieldValues. Every list of sections or
 * fields is sorted by its Order value. No state is kept between calls, so the methods can be
 * called in any order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Entities.DataModel.Forms;
using Gardaria.Employee.Entities.DataModel.Usabilla;
using Gardaria.Employee.MVVM.Models.Base;
using Gardaria.Employee.MVVM.Models.Forms;
using Gardaria.Employee.MVVM.Models.RemoteConfig;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.Validation;
using Xamarin.Forms;
using Point = Xamarin.Forms.Point;

namespace Gardaria.Employee.MVVM.Converters
{
    /// <summary>
    /// Has no fields. Each call builds a new object graph from its argument, and collections are
    /// projected with LINQ rather than shared with the source.
    /// </summary>
    public class RemoteConfigConverter : IRemoteConfigConverter
    {
        #region RemoteConfig Converter
        /// <summary>
        /// Passes the validation rules, value, keyboard type and limits to the FieldModel
        /// constructor and copies the remaining properties one by one. Nested fields come from
        /// recursion over DynamicsFieldValues, which ends when a nested field has an empty
        /// dictionary. A null DynamicsFieldValues makes Select throw ArgumentNullException, and
        /// ToDictionary throws if two source entries share a key.
        /// </summary>
        public FieldModel ConvertRemoteConfigToFieldModel(RemoteConfigField remoteConfigField)
        {
            FieldModel fieldModel = new FieldModel(remoteConfigField.ValidationsRules, remoteConfigField.FieldValue, remoteConfigField.KeyboardType, remoteConfigField.MinValue, remoteConfigField.MaxValue)
            {
                NameCode = remoteConfigField.NameCode,
                Name_ES = remoteConfigField.Name_ES,
                Name_EN = remoteConfigField.Name_EN,
                Description_ES = remoteConfigField.Description_ES,
                Description_EN = remoteConfigField.Description_EN,
                FieldType = remoteConfigField.FieldType,
                Order = remoteConfigField.Order,
                IsMandatory = remoteConfigField.IsMandatory,
                ReadOnly = remoteConfigField.ReadOnly,
                Visible = remoteConfigField.Visible,
                Enable = remoteConfigField.Enable,
                DataListItems_ES = remoteConfigField.DataListItems_ES,
                DataListItems_EN = remoteConfigField.DataListItems_EN,
                Suggestions_ES = remoteConfigField.Suggestions_ES,
                Suggestions_EN = remoteConfigField.Suggestions_EN,
                AutoCompleteDisplayMemberPath = remoteConfigField.AutoCompleteDisplayMemberPath,
                SignaturePoints = remoteConfigField.SignaturePoints,
                AfterLinkText_EN = remoteConfigField.AfterLinkText_EN,
                AfterLinkText_ES = remoteConfigField.AfterLinkText_ES,
                BeforeLinkText_EN = remoteConfigField.BeforeLinkText_EN,
                BeforeLinkText_ES = remoteConfigField.BeforeLinkText_ES,
                Uri = remoteConfigField.Uri,
                Command = remoteConfigField.Command,
                CommandParameter = remoteConfigField.CommandParameter,
                SignaturePointsBase64 = new ValidatableObject<string>
                {
                    Value = remoteConfigField.SignaturePointsBase64,
                    Validations = new List<IValidationRule<string>>
                    {
                        new ObjectIsNotNullRule<string>
                        {
                            // Both rules carry the same required-field message, so whichever of
                            // them fails, the user sees the same text.
                            ValidationMessage = AppResources.Form_Required_Field_Message
                        },
                        new IsNotNullOrEmptyRule<string>
                        {
                            ValidationMessage = AppResources.Form_Required_Field_Message
                        }
                    }
                },
                DynamicsFieldValues = remoteConfigField.DynamicsFieldValues.Select(x => new KeyValuePair<string, List<ValidatableObject<FieldModel>>>(x.Key, x.Value.Select(y => new ValidatableObject<FieldModel>
                {
                    Value = ConvertRemoteConfigToFieldModel(y),
                    Validations = new List<IValidationRule<FieldModel>>
                    {
                        new FormFieldRule<FieldModel>
                        {
                            // This message is hard-coded Spanish text, unlike the AppResources
                            // message used for the signature, so it does not go through resource
                            // lookup. OrderBy is a stable sort: nested fields with Orders 2, 1, 2
                            // come out as 1, then the first 2, then the second 2.
                            ValidationMessage = "Revise los campos incorrectos"
                        }
                    }
                }).OrderBy(z => z.Value.Order).ToList())).ToDictionary(x => x.Key, x => x.Value)
            };
            // The result is fully built at this point: ToList and ToDictionary have already run
            // the nested conversions.
            return fieldModel;
        }

        /// <summary>
        /// Builds the form from two lists: its sections, each converted by
        /// ConvertRemoteConfigToSectionModel and wrapped with a FormSectionRule, and the fields
        /// placed directly on the form, each wrapped with a FormFieldRule. Each list is sorted by
        /// Order on its own, so section order and field order do not affect each other. A null
        /// Sections or Fields makes Select throw.
        /// </summary>
        public FormModel ConvertRemoteConfigToFromModel(RemoteConfigForm remoteConfigForm)
        {
            // FormType is assigned directly here, while the response path casts it, because the
            // two source types hold it in different forms.
            return new FormModel
            {
                Title_ES = remoteConfigForm.Title_ES,
                Title_EN = remoteConfigForm.Title_EN,
                Description_ES = remoteConfigForm.Description_ES,
                Description_EN = remoteConfigForm.Description_EN,
                SaveButtonText_ES = remoteConfigForm.SaveButtonText_ES,
                SaveButtonText_EN = remoteConfigForm.SaveButtonText_EN,
                SubmitButtonText_ES = remoteConfigForm.SubmitButtonText_ES,
                SubmitButtonText_EN = remoteConfigForm.SubmitButtonText_EN,
                FormType = remoteConfigForm.FormType,
                RememberData = remoteConfigForm.RememberData,
                CreatedDate = remoteConfigForm.CreatedDate,
                Sections = remoteConfigForm.Sections.Select(x => new ValidatableObject<SectionModel>
                {
                    Value = ConvertRemoteConfigToSectionModel(x),
                    Validations = new List<IValidationRule<SectionModel>>
                    {
                        new FormSectionRule<SectionModel>
                        {
                            // Any section-level failure shows this hard-coded message. Per-field
                            // messages come from the field rules inside the section.
                            ValidationMessage = "La sección es inválido, revise los campos incorrectos"
                        }
                    }
                }).OrderBy(y => y.Value.Order).ToList(),
                Fields = remoteConfigForm.Fields.Select(x => new ValidatableObject<FieldModel>
                {
                    Value = ConvertRemoteConfigToFieldModel(x),
                    Validations = new List<IValidationRule<FieldModel>>
                    {
                        new FormFieldRule<FieldModel>
                        {
                            // Top-level fields get the same FormFieldRule and message as fields
                            // inside sections and nested dynamic fields.
                            ValidationMessage = "Revise los campos incorrectos"
                        }
                    }
                }).OrderBy(y => y.Value.Order).ToList()
            };
        }

        /// <summary>
        /// Copies section display and state flags and converts its fields through
        /// ConvertRemoteConfigToFieldModel. The fields are then sorted by their own Order, which is
        /// independent of the section's Order used by the form.
        /// </summary>
        public SectionModel ConvertRemoteConfigToSectionModel(RemoteConfigSection remoteConfigSection)
        {
            return new SectionModel
            {
                Title_ES = remoteConfigSection.Title_ES,
                Title_EN = remoteConfigSection.Title_EN,
                Description_ES = remoteConfigSection.Description_ES,
                Description_EN = remoteConfigSection.Description_EN,
                Order = remoteConfigSection.Order,
                IsEnabled = remoteConfigSection.IsEnabled,
                IsVisible = remoteConfigSection.IsVisible,
                IsCollapsed = remoteConfigSection.IsCollapsed,
                SectionHeaderLeftSvgIcon = remoteConfigSection.SectionHeaderLeftSvgIcon,
                SectionHeaderRightSvgIcon = remoteConfigSection.SectionHeaderRightSvgIcon,
                Fields = remoteConfigSection.Fields.Select(x => new ValidatableObject<FieldModel>
                {
                    Value = ConvertRemoteConfigToFieldModel(x),
                    Validations = new List<IValidationRule<FieldModel>>
                    {
                        new FormFieldRule<FieldModel>
                        {
                            // The same literal is repeated in every field wrapper, so changing the
                            // field message means editing each occurrence.
                            ValidationMessage = "Revise los campos incorrectos"
                        }
                    }
                }).OrderBy(y => y.Value.Order).ToList()
            };
        }

        /// <summary>
        /// Only Text is carried over. Used as a method group by the response field conversion to
        /// fill the suggestion collections.
        /// </summary>
        public Suggestion ConvertResponseSuggestionToSuggestion(ResponseSuggestion responseSuggestion)
        {
            // A new Suggestion is made per call, so the returned collections never share instances
            // with the response.
            return new Suggestion
            {
                Text = responseSuggestion.Text
            };
        }

        /// <summary>
        /// Same mapping as ConvertRemoteConfigToFieldModel, but from the API response shape.
        /// ValidationsRules, KeyboardType and FieldType are converted by explicit casts; if these
        /// are numeric, a C# enum cast does not check that the value is defined, so an unknown
        /// number passes through unchanged. When ValidationsRules is null, the constructor receives
        /// null instead of an empty list.
        /// </summary>
        public FieldModel ConvertResponseRemoteConfigToFieldModel(ResponseRemoteConfigField remoteConfigField)
        {
            FieldModel fieldModel = new FieldModel(remoteConfigField?.ValidationsRules?.Select(x => (ValidationsRulesTypes)x).ToList(), remoteConfigField.FieldValue, (FieldKeyboardType)remoteConfigField.KeyboardType, remoteConfigField.MinValue, remoteConfigField.MaxValue)
            {
                // In the assignments below, a null suggestion list becomes an empty
                // ObservableCollection rather than null. Each signature stroke's points become
                // Xamarin.Forms Point values; the alias avoids the clash with
                // System.Drawing.Point. That projection is deferred, so it runs again each time
                // SignaturePoints is enumerated. A null SignaturePoints still makes Select throw
                // immediately.
                NameCode = remoteConfigField.NameCode,
                Name_ES = remoteConfigField.Name_ES,
                Name_EN = remoteConfigField.Name_EN,
                Description_ES = remoteConfigField.Description_ES,
                Description_EN = remoteConfigField.Description_EN,
                FieldType = (FieldTypes)remoteConfigField.FieldType,
                Order = remoteConfigField.Order,
                IsMandatory = remoteConfigField.IsMandatory,
                ReadOnly = remoteConfigField.ReadOnly,
                Visible = remoteConfigField.Visible,
                Enable = remoteConfigField.Enable,
                DataListItems_ES = remoteConfigField.DataListItems_ES,
                DataListItems_EN = remoteConfigField.DataListItems_EN,
                Suggestions_ES = new ObservableCollection<Suggestion>(remoteConfigField.Suggestions_ES?.Select(ConvertResponseSuggestionToSuggestion) ?? Enumerable.Empty<Suggestion>().ToList()),
                Suggestions_EN = new ObservableCollection<Suggestion>(remoteConfigField.Suggestions_EN?.Select(ConvertResponseSuggestionToSuggestion) ?? Enumerable.Empty<Suggestion>().ToList()),
                AutoCompleteDisplayMemberPath = remoteConfigField.AutoCompleteDisplayMemberPath,
                SignaturePoints = remoteConfigField.SignaturePoints.Select(x => x.Select(point => new Point(point.X, point.Y))),
                AfterLinkText_EN = remoteConfigField.AfterLinkText_EN,
                AfterLinkText_ES = remoteConfigField.AfterLinkText_ES,
                BeforeLinkText_EN = remoteConfigField.BeforeLinkText_EN,
                BeforeLinkText_ES = remoteConfigField.BeforeLinkText_ES,
                Uri = remoteConfigField.Uri,
                Command = remoteConfigField.Command,
                CommandParameter = remoteConfigField.CommandParameter,
                SignaturePointsBase64 = new ValidatableObject<string>
                {
                    Value = remoteConfigField.SignaturePointsBase64,
                    Validations = new List<IValidationRule<string>>
                    {
                        new ObjectIsNotNullRule<string>
                        {
                            // The signature value is wrapped with the same two required-field
                            // rules as on the RemoteConfig path, so both paths validate signatures
                            // alike.
                            ValidationMessage = AppResources.Form_Required_Field_Message
                        },
                        new IsNotNullOrEmptyRule<string>
                        {
                            ValidationMessage = AppResources.Form_Required_Field_Message
                        }
                    }
                },
                DynamicsFieldValues = remoteConfigField.DynamicsFieldValues.Select(x => new KeyValuePair<string, List<ValidatableObject<FieldModel>>>(x.Key, x.Value.Select(y => new ValidatableObject<FieldModel>
                {
                    Value = ConvertResponseRemoteConfigToFieldModel(y),
                    Validations = new List<IValidationRule<FieldModel>>
                    {
                        new FormFieldRule<FieldModel>
                        {
                            // Nested fields recurse through the response converter, not the
                            // RemoteConfig one, so the enum casts and suggestion handling apply at
                            // every depth.
                            ValidationMessage = "Revise los campos incorrectos"
                        }
                    }
                }).OrderBy(z => z.Value.Order).ToList())).ToDictionary(x => x.Key, x => x.Value)
            };
            // The nested conversions have already run through ToList and ToDictionary, so later
            // changes to the response do not reach this model.
            return fieldModel;
        }

        /// <summary>
        /// Mirrors ConvertRemoteConfigToFromModel, but casts FormType and converts sections and
        /// fields with the response converters. Sections and top-level fields are each sorted by
        /// Order with a stable sort, and a null Sections or Fields makes Select throw.
        /// </summary>
        public FormModel ConvertResponseRemoteConfigToFromModel(ResponseRemoteConfigForm remoteConfigForm)
        {
            return new FormModel
            {
                Title_ES = remoteConfigForm.Title_ES,
                Title_EN = remoteConfigForm.Title_EN,
                Description_ES = remoteConfigForm.Description_ES,
                Description_EN = remoteConfigForm.Description_EN,
                SaveButtonText_ES = remoteConfigForm.SaveButtonText_ES,
                SaveButtonText_EN = remoteConfigForm.SaveButtonText_EN,
                SubmitButtonText_ES = remoteConfigForm.SubmitButtonText_ES,
                SubmitButtonText_EN = remoteConfigForm.SubmitButtonText_EN,
                FormType = (FormType)remoteConfigForm.FormType,
                RememberData = remoteConfigForm.RememberData,
                CreatedDate = remoteConfigForm.CreatedDate,
                Sections = remoteConfigForm.Sections.Select(x => new ValidatableObject<SectionModel>
                {
                    Value = ConvertResponseRemoteConfigToSectionModel(x),
                    Validations = new List<IValidationRule<SectionModel>>
                    {
                        new FormSectionRule<SectionModel>
                        {
                            // Uses the same hard-coded section message as the RemoteConfig path.
                            ValidationMessage = "La sección es inválido, revise los campos incorrectos"
                        }
                    }
                }).OrderBy(y => y.Value.Order).ToList(),
                Fields = remoteConfigForm.Fields.Select(x => new ValidatableObject<FieldModel>
                {
                    Value = ConvertResponseRemoteConfigToFieldModel(x),
                    Validations = new List<IValidationRule<FieldModel>>
                    {
                        new FormFieldRule<FieldModel>
                        {
                            // Uses the same hard-coded field message as every other field wrapper.
                            ValidationMessage = "Revise los campos incorrectos"
                        }
                    }
                }).OrderBy(y => y.Value.Order).ToList()
            };
        }

        /// <summary>
        /// Mirrors ConvertRemoteConfigToSectionModel for the response shape. Each field goes
        /// through ConvertResponseRemoteConfigToFieldModel and the list is sorted by the fields'
        /// Order.
        /// </summary>
        public SectionModel ConvertResponseRemoteConfigToSectionModel(ResponseRemoteConfigSection remoteConfigSection)
        {
            return new SectionModel
            {
                Title_ES = remoteConfigSection.Title_ES,
                Title_EN = remoteConfigSection.Title_EN,
                Description_ES = remoteConfigSection.Description_ES,
                Description_EN = remoteConfigSection.Description_EN,
                Order = remoteConfigSection.Order,
                IsEnabled = remoteConfigSection.IsEnabled,
                IsVisible = remoteConfigSection.IsVisible,
                IsCollapsed = remoteConfigSection.IsCollapsed,
                SectionHeaderLeftSvgIcon = remoteConfigSection.SectionHeaderLeftSvgIcon,
                SectionHeaderRightSvgIcon = remoteConfigSection.SectionHeaderRightSvgIcon,
                Fields = remoteConfigSection.Fields.Select(x => new ValidatableObject<FieldModel>
                {
                    Value = ConvertResponseRemoteConfigToFieldModel(x),
                    Validations = new List<IValidationRule<FieldModel>>
                    {
                        new FormFieldRule<FieldModel>
                        {
                            // Uses the same hard-coded field message as every other field wrapper.
                            ValidationMessage = "Revise los campos incorrectos"
                        }
                    }
                }).OrderBy(y => y.Value.Order).ToList()
            };
        }

        /// <summary>
        /// Copies each property one to one, with no conversion, ordering or validation. Member
        /// names such as AditionalsClass are kept exactly as the types declare them.
        /// </summary>
        public HtmlVariable ConvertResponseHtmlVariableToHtmlVariable(ResponseHtmlVariable responseHtmlVariable)
        {
            // Order is copied but not used for sorting here; any ordering of these variables is
            // left to the caller.
            return new HtmlVariable
            {
                AditionalsClass = responseHtmlVariable.AditionalsClass,
                ChangeClass = responseHtmlVariable.ChangeClass,
                Format = responseHtmlVariable.Format,
                Name = responseHtmlVariable.Name,
                Order = responseHtmlVariable.Order,
                Tag = responseHtmlVariable.Tag,
                Type = responseHtmlVariable.Type,
                Value = responseHtmlVariable.Value
            };
        }

        /// <summary>
        /// Copies key, name and the two flags into a new UsabillaKey; IsCampaing keeps the spelling
        /// both types use. No validation is attached, unlike the form conversions.
        /// </summary>
        public UsabillaKey ConvertRemoteConfigUsabillaKeyToUsabillaKey(RemoteConfigUsabillaKey remoteConfigUsabillaKey)
        {
            return new UsabillaKey()
            {
                Key = remoteConfigUsabillaKey.Key,
                Name = remoteConfigUsabillaKey.Name,
                IsEnabled = remoteConfigUsabillaKey.IsEnabled,
                IsCampaing = remoteConfigUsabillaKey.IsCampaing
            };
        }
        #endregion
    }
}
