/*
 * Carries the outcome of a service call: typed Data items, the raw response as bytes, a stream, a
 * JSON string or a message, plus the HTTP status and flags for failure kinds such as no
 * connection, timeout, maintenance or authorization errors. T is limited to IWSInfoEntity types.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;

namespace EvtaNix.Http;

public class WSResponseEntity<T> where T : IWSInfoEntity
{
    public T[]? Data { get; set; }
    public object? customError { get; set; }
    public Exception? e { get; set; }
    public HttpStatusCode statusCode { get; set; }
    public string? statusMessage { get; set; }
    public bool Success { get; set; }
    public byte[]? byteArray { get; set; }
    public Stream? stream { get; set; }
    public bool authorizationError { get; set; }
    public string? ContentJSon { get; set; }
    public bool NoConnection { get; set; }
    public bool Timeout { get; set; }
    public HttpResponseMessage? ResponseMessage { get; set; }
    public bool Maintenance { get; set; }
    public WSHeaderResponseEntity? Header { get; set; }
}
