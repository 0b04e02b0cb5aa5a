/*
 * Audit message item: a name and an optional Guid fixed at construction, plus a Description that
 * stays settable.
 */
using System;

namespace DRANEREL.Logging.Service
{
    public class AuditLogID
    {
        public AuditLogID(string name, Guid? id, string desc = null)
        {
            Name = name;
            ID = id;
            Description = desc;
        }
        public string Description { get; set; }

        public string Name { get; }

        public Guid? ID { get; }
    }
}
