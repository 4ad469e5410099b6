// Replacement for the FDT 2 common components (Fdt.Dtm), which no package registry serves:
// a driver's FDT 2 identification, with only what the add-in reads.
using System.Collections.Generic;

namespace Fdt.Dtm
{
    public class DeviceIdentInfo
    {
        /// <summary>The identification values by semantic id (such as MANUFACTURER).</summary>
        public Dictionary<string, string> IdValues { get; } = new Dictionary<string, string>();
    }
}
