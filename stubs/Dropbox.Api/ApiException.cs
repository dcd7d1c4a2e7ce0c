// Stand-in for the Dropbox .NET SDK's route error (Dropbox.Api.dll): TError names the route that failed.
using System;

namespace Dropbox.Api
{
    public class ApiException<TError> : Exception
    {
        public ApiException(string message) : base(message)
        {
        }
    }
}
