/*
 * Collects instance IDs registered for shutdown in a shared list.
 */
using System.Collections.Generic;

namespace DRANEREL.Infrastructure.PDF
{
    internal partial class DLL
    {
        private List<int> shutDownList;

        public void RegisterForShutdown(int instanceID)
        {
            // IDs are appended in call order, and duplicates are kept.
            shutDownList.Add(instanceID);
        }
    }
}
