/*
 * Models a cloud account as a token plus entitlements, and derives cloud storage access from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.TestStudio.Interfaces.Storage.Cloud;

namespace Telerik.TestStudio.Shared.Storage.Cloud
{
    public class EntitlementObject
    {
        public int EntitlementId { get; set; }
    }

    public class CloudAccount : ICloudAccount
    {
        public String CloudToken { get; set; }

        public IList<EntitlementObject> Entitlements { get; set; }

        public bool IsAuthorizedForCloudStorage()
        {
            // A null or empty list gives false; otherwise any one entitlement with id 1 is enough.
            if (this.Entitlements != null)
            {
                return this.Entitlements.Any(e => e.EntitlementId == 1);
            }
            return false;
        }
    }
}
