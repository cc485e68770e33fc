/*
 * Hands the provider from GetServiceProvider back through a ref parameter.
 */
using System;

namespace FenvaLix.SLDEditor
{
    public partial class ServiceStrapper
    {
        public ServiceStrapper(ref IServiceProvider iService)
        {
            iService = GetServiceProvider();
        }
    }
}
