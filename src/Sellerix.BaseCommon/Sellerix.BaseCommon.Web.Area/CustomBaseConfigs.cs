/*
 * Options model for the CustomBaseConfigs configuration section, holding a required Prefix and
 * AppName.
 */
using System.ComponentModel.DataAnnotations;
using Sellerix.Configuration.Interfaces;

namespace Sellerix.BaseCommon.Web.Area.Areas.BaseCommon
{
    public class CustomBaseConfigs : IConfigurationModel
    {
        /// <summary>
        /// Serves as both the binding key at startup and the SectionName.
        /// </summary>
        public const string SectionKey = nameof(CustomBaseConfigs);
        public string SectionName => SectionKey;

        [Required]
        public string? Prefix { get; set; }
        [Required]
        public string? AppName { get; set; }
    }
}
