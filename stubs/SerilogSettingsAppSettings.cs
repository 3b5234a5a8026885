// Stand-in for the NuGet package Serilog.Settings.AppSettings, which the registry here does not serve.
// Only the called member: ReadFrom.AppSettings() hands the "serilog:" keys of <appSettings>, prefix removed,
// to Serilog's own LoggerSettingsConfiguration.KeyValuePairs, which does the real work.
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Serilog.Configuration;

namespace Serilog
{
    public static class AppSettingsLoggerConfigurationExtensions
    {
        /// <summary>
        /// Unlike the package, takes no settingPrefix or filePath argument.
        /// </summary>
        public static LoggerConfiguration AppSettings(this LoggerSettingsConfiguration settingConfiguration)
        {
            const string prefix = "serilog:";
            IEnumerable<KeyValuePair<string, string>> settings = ConfigurationManager.AppSettings.AllKeys
                .Where(key => key.StartsWith(prefix))
                .Select(key => new KeyValuePair<string, string>(key.Substring(prefix.Length), ConfigurationManager.AppSettings[key]));
            return settingConfiguration.KeyValuePairs(settings);
        }
    }
}
