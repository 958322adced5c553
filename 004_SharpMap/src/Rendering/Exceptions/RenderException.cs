/*
 * Defines an Exception subclass with the three usual constructors: none, a message, and a message
 * with an inner exception.
 */
namespace SharpMap.Rendering.Exceptions
{
    using System;

    public class RenderException : Exception
    {
        public RenderException() { 
        }

        public RenderException(string message) : base(message)
        {
        }

        public RenderException(string message, Exception inner) : base(message, inner) 
        {
        }
    }
}
