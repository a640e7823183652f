/*
 * Header block of a service response, with snake_case property names that match the JSON keys.
 */
namespace EvtaNix.Http;

public class WSHeaderResponseEntity
{
    public string? api_version { get; set; }

    public bool success { get; set; }

    public int status_code { get; set; }

    public string? message { get; set; }
}
