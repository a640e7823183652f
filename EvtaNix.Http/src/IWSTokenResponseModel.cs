/*
 * Token response model carrying an access token string that can be read and written.
 */
using System;

namespace EvtaNix.Http
{
    public interface IWSTokenResponseModel
    {
        String accessToken { get; set; }
    }
}
