/*
 * Builds a report control from a dictionary of named parameters. ProcessAttributtes sends each
 * value either to AssignProperty, which sets a same-named property on this control by reflection,
 * or, for strings containing a brace, to ProcessBinding, which parses a binding expression and
 * binds the given ContentView. The configured view is then added to the field control's container.
 * AddAsteriskIfMandatory marks the labels of required fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Gardaria.Employee.Forms.Controls.Base;
using WelsaLin.CrossCutting;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Base
{
    public abstract class BaseControlWithParametersAndBindings : ValidatableControl
    {
        protected const string asterisk = "*";
        protected const string space = " ";

        #region Protected Methods

        protected void ProcessAttributtes(Base.FieldControlBase baseControl, ContentView control, Dictionary<string, Object> parameters)
        {
            foreach (var parameter in parameters)
            {
                if (parameter.Value is string)
                {
                    string val = parameter.Value as string;
                    // Any brace counts as a binding, so a plain value that contains "{" is also
                    // parsed as a binding expression.
                    if (val.Contains("{"))
                        ProcessBinding(control, parameter.Key, val);
                    else
                        AssignProperty(parameter.Key, val);
                }
                else
                    AssignProperty(parameter.Key, parameter.Value);
            }

            // The view is added only after every parameter has been applied to it.
            baseControl.Container.Children.Add(control);
        }

        protected void AssignProperty(string property, object value)
        {
            try
            {
                // A missing property or a value of the wrong type throws, and the exception is
                // swallowed, so that parameter has no effect.
                this.GetType().GetProperty(property).SetValue(this, value);
            }
            catch
            {
            }
        }

        protected void ProcessBinding(ContentView control, string property, string bindingValue)
        {
            string Path = null;
            BindingMode mode = BindingMode.Default;
            IValueConverter converter = null;

            // Drops the first and last characters and splits on commas, so "{Binding Name, Mode
            // TwoWay}" yields "Binding Name" and " Mode TwoWay".
            var splittedValues = bindingValue.Remove(bindingValue.Length - 1, 1).Remove(0, 1).Split(',');
            for (int i = 0; i < splittedValues.Length; i++)
            {
                // Parts are trimmed and split on single spaces; a mode token with no following
                // word throws.
                var bindingParameter = splittedValues[i].Trim().Split(' ');

                switch (bindingParameter[0].ToLower())
                {
                    case "binding":
                        // A bare "Binding" with no path binds to the context itself (".").
                        Path = bindingParameter.Length > 1 ? bindingParameter[1] : ".";
                        break;
                    case "mode":
                        mode = (BindingMode)Enum.Parse(typeof(BindingMode), bindingParameter[1]);
                        break;
                    case "converter":
                        try
                        {
                            var domain = typeof(String).GetTypeInfo().Assembly.GetType("System.AppDomain").GetRuntimeProperty("CurrentDomain").GetMethod.Invoke(null, new object[0]);
                            // Searches every assembly loaded in the current AppDomain, reached
                            // through reflection, for the first IValueConverter type whose name
                            // contains the token; if none matches, the converter stays null.
                            converter = Activator.CreateInstance(((Assembly[])(domain.GetType().GetRuntimeMethod("GetAssemblies", new Type[] { }).Invoke(domain, new object[] { }))).SelectMany(a => a.GetTypes())
                                       .First(a => typeof(IValueConverter).IsAssignableFrom(a) && a.Name.Contains(bindingParameter[1])))
                                       as IValueConverter;

                        }
                        catch
                        {
                        }
                        break;

                }
            }

            try
            {
                // The field is looked up on this type as the name plus "Property", so "Text" gives
                // TextProperty, but the binding is set on control; a missing field ends the method
                // with no binding.
                BindableProperty propertyToBind = this.GetType().GetField(property + "Property").GetValue(null) as BindableProperty;
                // Without an explicit mode, the property's own default mode is used.
                if (mode == BindingMode.Default) mode = propertyToBind.DefaultBindingMode;
                control.SetBinding(propertyToBind, new Binding(Path, mode, converter));
            }
            catch
            {
                return;
            }

        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Adds the asterisk if mandatory.
        /// </summary>
        /// <returns>The asterisk if mandatory.</returns>
        /// <param name="oldText">Old text.</param>
        /// <param name="isMandatory">If set to <c>true</c> is mandatory.</param>
        protected string AddAsteriskIfMandatory(string oldText, bool isMandatory)
        {
            // "Name" with isMandatory true becomes "Name *".
            return isMandatory ? $"{oldText}{space}{asterisk}" : oldText;
        }

        #endregion
    }
}
