namespace DataBrowserAPI.AC.Exceptions
{
    using System;

    // An error caused by the request, with a code the client can read.
    public class ClientErrorException : Exception
    {
        public string ErrorCode { get; }

        public ClientErrorException(string errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
