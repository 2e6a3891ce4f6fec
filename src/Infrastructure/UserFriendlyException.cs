/*
 * Exception type that adds no members of its own; it carries only a message and an optional inner
 * exception, so handlers can tell it apart by type.
 */
using System;
using System.Runtime.Serialization;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure;

[Serializable]
public class UserFriendlyException : Exception
{
    public UserFriendlyException(string message) : base(message)
    {
    }

    public UserFriendlyException()
    {
    }

    public UserFriendlyException(string message, Exception innerException) : base(message, innerException)
    {
    }


    protected UserFriendlyException(SerializationInfo serializationInfo, StreamingContext streamingContext)
    {
    }
}
