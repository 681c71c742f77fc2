/*
 * Wraps a native request-too-big exception pointer by casting it to its native base type for
 * MCommunicationException.
 */
using MiddleManagerDll;
using System.Runtime;

namespace MiddleManagerWrapper
{
    public class MRequestTooBigException : MCommunicationException
    {
        unsafe public MRequestTooBigException(RequestTooBigException* ex) : base((CommunicationException*)ex) { }
    }
}
