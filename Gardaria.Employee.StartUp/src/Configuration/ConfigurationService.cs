/*
 * Loads the app configuration from a JSON resource embedded in the assembly that holds App, and
 * keeps it on one shared ConfigurationService. GetInstance creates that shared object on first
 * use. On every call it re-reads the resource, deserializes it into Config and passes it to
 * SetInstance. IsPro reads a flag from whichever Config was loaded last.
 */
using MvvmCross;
using MvvmCross.Logging;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Reflection;
using Gardaria.Employee.Entities.Models;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.StartUp.Configuration
{
    public class ConfigurationService : IConfigurationService
    {
        /// <summary>
        /// {0} is filled with Compilation, so the resource name looked up is
        /// Gardaria.Employee.StartUp.Configuration.config.release.json.
        /// </summary>
        private const string JsonPathMask = "Gardaria.Employee.StartUp.Configuration.config.{0}.json";
        private const string Compilation = "release";

        public AppConfiguration Config { get; private set; }
        private static ConfigurationService _instance { get; set; }

        private ConfigurationService()
        {
        }

        public static IConfigurationService GetInstance()
        {
            var _logger = Mvx.IoCProvider.Resolve<MvvmCross.Logging.IMvxLog>();
            try
            {
                if (_instance == null)
                {
                    _instance = new ConfigurationService();
                }

                var stream = Assembly.GetAssembly(typeof(App)).GetManifestResourceStream(string.Format(JsonPathMask, Compilation));

                using (StreamReader reader = new StreamReader(stream))
                {
                    var json = reader.ReadToEnd();
                    _logger.Info("CONFIGURATION JSON");
                    _instance.Config = JsonConvert.DeserializeObject<AppConfiguration>(json);
                    _instance.Config.SetInstance(_instance.Config);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing resource leaving stream null, is only logged. The
                // instance is still returned with Config unchanged, which is null if no load has
                // succeeded yet.
                _logger.Error("ERROR INITIALIZING CONFIGURATION");
                _logger.Error(ex.Message);
                _logger.Error(ex.StackTrace);
            }

            return _instance;
        }

        /// <summary>
        /// Throws a NullReferenceException if Config was never loaded.
        /// </summary>
        public bool IsPro()
        {
            return Config.IsPro;
        }
    }
}
