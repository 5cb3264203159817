using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// Enables a legacy plugin mapping service for a plugin
    /// </summary>
    [ComVisible(false)]
    public interface ILegacyMapper
    {
        /// <summary>
        /// Maps the AM9 tokens to AM10 equivalents
        /// </summary>
        /// <param name="aml">Legacy AM9 AML</param>
        /// <param name="args">The arguments from the original AM9 plugin call</param>
        void Map(AmlParam aml, LegacyMapperArgs args);
    }
}
