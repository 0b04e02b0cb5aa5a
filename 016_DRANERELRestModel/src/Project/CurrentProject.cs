/*
 * A project ID and name. Marked [Serializable] so that runtime serializers which require the
 * attribute will accept it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DRANEREL.Rest.Model.Project
{
    [Serializable()]
    public class CurrentProject
    {
        public Guid ProjectID { get; set; }
        public string Name { get; set; }
    }
}
