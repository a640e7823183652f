/*
 * Hook that decides, from a caught exception, whether HTTP client work continues.
 */
using System;

namespace EvtaNix.Http
{
    public interface IHttpClientCatch
    {
        Boolean ContinueOnCatch(Exception e);
    }
}
