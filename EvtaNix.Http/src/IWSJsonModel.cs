/*
 * Model that exposes its serialized string form through a read-only property.
 */
using System;

namespace EvtaNix.Http
{
    public interface IWSJsonModel
    {
        String Serialized { get; }
    }
}
