// Stand-in for the product's list of software licences (TrackIt.Core.BOM.SoftwareLicensing), which is not available here.
using System.Collections.Generic;

namespace TrackIt.Core.BOM.SoftwareLicensing
{
    /// <summary>
    /// A list of software licences.
    /// </summary>
    public class SoftwareLicenseCollection : List<SoftwareLicense>
    {
    }
}
