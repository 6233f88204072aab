using System;
namespace PriteTra.Exceptions
{
    class ServiceException : Exception
    {
        /// <summary>
        /// Holds the same string passed as the message; stays null when built with the
        /// parameterless constructor.
        /// </summary>
        public string Content { get; }

        /// <summary>
        /// Constructor of the Class ServiceException.
        /// </summary>
        public ServiceException()
        {
        }

        /// <summary>
        /// Constructor of the Class ServiceException.
        /// </summary>
        public ServiceException(string content)
            : base(content)
        {
            Content = content;
        }
    }
}
