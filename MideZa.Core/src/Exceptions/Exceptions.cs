using System;

namespace MideZa.Core.Exceptions
{
    /// <summary>
    /// A resource that does not exist (404).
    /// </summary>
    public class NotFoundException : Exception
    {
        public NotFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A request that the service refused (4xx).
    /// </summary>
    public class BadRequestException : Exception
    {
        public BadRequestException(string message, int statusCode) : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }
    }

    /// <summary>
    /// A request that failed in the service (5xx).
    /// </summary>
    public class InternalServerErrorException : Exception
    {
        public InternalServerErrorException(string message) : base(message)
        {
        }
    }
}
