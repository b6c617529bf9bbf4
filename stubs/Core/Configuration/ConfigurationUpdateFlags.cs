// Stand-in for the product's settings update flags (TrackIt.Core.Configuration), which are not available here.
using System.Collections.Generic;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// Which keys of a settings object were changed; a key never set reads false.
    /// </summary>
    public class ConfigurationUpdateFlags : Dictionary<string, bool>
    {
        public new bool this[string key]
        {
            get { return TryGetValue(key, out bool changed) && changed; }
            set { base[key] = value; }
        }
    }
}
