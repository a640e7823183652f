/*
 * Outcome categories that WebClientManager.GetConnectionResponse returns for web-service
 * responses.
 */
namespace EvtaNix.Utils
{
    public static class Enums
    {
        public enum ConnectionResponse
        {
            Success,
            NoConnection,
            Maintenance,
            Exception,
        }
    }
}
