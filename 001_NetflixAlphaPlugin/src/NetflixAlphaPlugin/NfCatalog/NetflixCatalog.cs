using System;
using System.Data.Services.Client;

namespace NetflixAlphaPlugin.NfCatalog
{
    /// <summary>
    /// The Netflix OData catalog's service context.
    /// </summary>
    public class NetflixCatalog : DataServiceContext
    {
        public NetflixCatalog(Uri serviceRoot) : base(serviceRoot)
        {
        }
    }
}
