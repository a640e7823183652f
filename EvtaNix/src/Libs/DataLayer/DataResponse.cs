/*
 * Result holder filled by a data source. It carries the typed model, any custom error or
 * exception, the HTTP status and message, raw bytes or stream, and flags for authorization
 * failure, no connection and timeout. It also keeps the raw JSON and response message for
 * inspection.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;

namespace EvtaNix.Libs.DataLayer
{
    public class DataResponse<T>
        where T : IDataModel
    {
        public T data { get; set; }
        public object customError { get; set; }
        public Exception e { get; set; }
        public HttpStatusCode statusCode { get; set; }
        public string statusMessage { get; set; }
		
		/// <summary>
		/// Indica se la richiesta è andata a buon fine.
		/// </summary>
        public bool Success { get; set; }
		
        public byte[] byteArray { get; set; }

        public Stream stream { get; set; }

        public bool authorizationError { get; set; }
        public string ContentJSon { get; set; }
        public bool NoConnection { get; set; }
        public bool Timeout { get; set; }
        public HttpResponseMessage ResponseMessage { get; set; }
    }
}
