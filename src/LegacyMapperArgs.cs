using System.Runtime.InteropServices;

namespace AutoMate.Plugins
{
    /// <summary>
    /// The arguments of <see cref="ILegacyMapper.Map"/>.
    /// </summary>
    [ComVisible(false)]
    public class LegacyMapperArgs
    {
    }
}
