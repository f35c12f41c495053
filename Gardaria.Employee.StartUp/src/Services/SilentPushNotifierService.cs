/*
 * Handles a silent push payload. The silentType entry picks a concrete SilentPushBase subclass by
 * its SilentPushForEnum attribute, and the model entry is deserialized into it. The instance's own
 * handler runs first. Then every view model on the presenter's stack that implements
 * ISilentPushListener for that exact subclass is called through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Forms.Presenters;
using MvvmCross.ViewModels;
using Gardaria.Employee.Forms;
using Gardaria.Employee.MVVM;
using Gardaria.Employee.MVVM.Models.SilentPush.Attributes;
using Gardaria.Employee.MVVM.Models.SilentPush.Base;
using Gardaria.Employee.MVVM.Models.SilentPush.Enum;
using WelsaLin.CrossCutting;
using Newtonsoft.Json;

namespace Gardaria.Employee.StartUp.Services
{
    public class SilentPushNotifierService
    {
        private readonly IMvxFormsPagePresenter _presenter;
        private const string SilentType = "silentType";
        private const string Model = "model";

        public SilentPushNotifierService(IMvxFormsPagePresenter presenter)
        {
            this._presenter = presenter;
        }

        /// <summary>
        /// This is async void, so callers cannot await it. Every exception, including a missing key
        /// or a non-integer silentType, is caught and written to the console.
        /// </summary>
        public async void NotifySilentPush(Dictionary<string, string> data)
        {
            try
            {
                // The cast does not check the enum range. An unknown value finds no matching class
                // and ends in the null return below.
                var type = (SilentPushType)int.Parse(data[SilentType]);

                SilentPushBase instance = CreateSilentPushInstance(type, data);

                if (instance == null)
                {
                    return;
                }

                await instance.OnSilentPushRecived();

                // If the presenter is not a CustomMvxFormsPagePresenter, this throws and lands in
                // the catch. Otherwise listeners are called in stack order.
                var viewModelsOrdered = (_presenter as CustomMvxFormsPagePresenter).GetViewModelStack();

                var viewModelType = typeof(ISilentPushListener<>).MakeGenericType(instance.GetType());

                var vmCapables = viewModelsOrdered.Where(vm => viewModelType.IsAssignableFrom(vm.GetType())).ToList();

                var methodToInvoke = typeof(ISilentPushListener<>).MakeGenericType(instance.GetType()).GetMethod("OnSilentPushRecived");
                
                vmCapables.ForEach(vm =>
                {
                    methodToInvoke.Invoke(vm, new object[] { instance });
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + Environment.NewLine + e.StackTrace);
            }
        }

        /// <summary>
        /// The query is lazy and scans the assembly again for each FirstOrDefault. A single
        /// concrete subclass without SilentPushForEnum makes this throw for every push type. If
        /// several classes share a RelatedType, the first one found wins.
        /// </summary>
        public SilentPushBase CreateSilentPushInstance(SilentPushType type, Dictionary<string, string> data)
        {
            var typesCapable = typeof(SilentPushBase).Assembly.GetTypes()
                .Where(t => typeof(SilentPushBase).IsAssignableFrom(t) && !t.IsAbstract);

            var typeWithoutCorrectAttr = typesCapable.FirstOrDefault(t => t.GetCustomAttributes(typeof(SilentPushForEnum), false).IsNullOrEmpty());

            if (typeWithoutCorrectAttr != null)
            {
                throw new Exception("The class " + (typeWithoutCorrectAttr.Name + " need to have attribute (" + typeof(SilentPushForEnum).Name + ") "));
            }

            var selectedType = typesCapable.FirstOrDefault(t => ((t.GetCustomAttributes(typeof(SilentPushForEnum), false)[0] as SilentPushForEnum).RelatedType == type));

            if (selectedType != null)
            {
                var instance = JsonConvert.DeserializeObject(data[Model], selectedType);
                return instance as SilentPushBase;
            }

            return null;
        }
    }
}
