// Stand-in for the product's generated software-title data access (TrackIt.Core.DataAccess), which is not
// available here: it works on the in-memory Database.
using System.Collections.Generic;
using TrackIt.Core.BOM.SoftwareLicensing;

namespace TrackIt.Core.DataAccess
{
    /// <summary>
    /// Reads, writes and locks software titles.
    /// </summary>
    public static class SoftwareTitleDAO
    {
        public static SoftwareTitle CreateAndLoad(DBSession session, SoftwareTitle o)
        {
            return session.Database.SoftwareTitles.Create(o);
        }

        public static List<SoftwareTitle> GetAll(DBSession session)
        {
            return session.Database.SoftwareTitles.Find<List<SoftwareTitle>>(o => true);
        }

        /// <summary>
        /// Locks the title for the session user unless another user holds it; the title shows the
        /// holder afterwards.
        /// </summary>
        public static bool Lock(DBSession session, SoftwareTitle o)
        {
            o.LockedBy = session.Database.SoftwareTitles.Lock(o.Id, session.UserName).Owner;
            return o.LockedBy == session.UserName;
        }

        public static bool Unlock(DBSession session, SoftwareTitle o)
        {
            bool unlocked = session.Database.SoftwareTitles.Unlock(o.Id, session.UserName);
            if (unlocked)
            {
                o.LockedBy = null;
            }
            return unlocked;
        }
    }
}
