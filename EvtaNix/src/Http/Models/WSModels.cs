/*
 * Declares obsolete web-service contracts. A callback interface receives each kind of outcome:
 * success with optional loader hiding, byte or stream payloads, info errors, plain and custom
 * server errors, token refresh, authorization failure, lost connection and error reporting. A base
 * info-entity adds a message, a status code and a read-only error flag. A static class holds the
 * status-code constants these responses are compared against.
 */
using System;

namespace EvtaNix.Http.Models
{
    [Obsolete]
    public interface IWSResponseDelegate
    {
        void ResponseSuccess(IWSInfoEntityBase info, bool hideLoader);
        void ResponseInfoError(IWSInfoEntityBase response);
        /// <summary>
        /// The type parameter ties the error to the response entity type that failed; the optional
        /// handler defaults to null.
        /// </summary>
        void ResponseError<T>(string errorMessage, EventHandler<EventArgs> handler = null) where T : IWSInfoEntityBase;
        void ResponseCustomError<T>(IWSServerErrorMessageModel errorModel) where T : IWSInfoEntityBase;
        void TokenUpdateSuccess<T>() where T : IWSInfoEntityBase;
        void AuthorizationError();
        void NoConnection<T>() where T : IWSInfoEntityBase;
        void ByteResponseSuccess(IWSInfoEntityBase info, byte[] byteArray, bool hideLoader = true);
        void StreamResponseSuccess(IWSInfoEntityBase info, System.IO.Stream stream, bool hideLoader = true);
        void ReportError(Exception e, System.Collections.Generic.Dictionary<string, string> dictionary = null);
    }

    [Obsolete]
    public interface IWSInfoEntityBase : IWSInfoEntity
    {
        string sMessaggio { get; set; }
        int status_code { get; set; }
        /// <summary>
        /// Only a getter is declared, so implementers must derive the error flag from their own
        /// state.
        /// </summary>
        bool isInError { get;  }
    }

#pragma warning disable CS0612 // Type or member is obsolete
    [Obsolete]
    public static class WSResponse
    {
        /// <summary>
        /// Same value as the HTTP 200 OK status code.
        /// </summary>
        public const int WS_OK = 200;
        public const int WS_TOKEN = 10;
        public const int WS_NEWUSER = 401;
    }
}
#pragma warning restore CS0612 // Type or member is obsolete
