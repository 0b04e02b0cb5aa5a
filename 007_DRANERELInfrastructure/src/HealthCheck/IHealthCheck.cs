using System.Threading.Tasks;

namespace DRANEREL.Infrastructure.HealthCheck
{
    public enum HealthCheckType
    {
        Server, // internal or external server communication
        System, // internal system
        Info // informational for the client such as version or user validations
    }

    public interface IHealthCheck
    {
        /// <summary>
        /// Asynchronous so that checks reaching other servers need not block the caller.
        /// </summary>
        Task<HealthCheckSummary> ExecuteAsync();
        HealthCheckType Type { get; }
    }
}
