// Stand-in for the BestHTTP library: only the request and response types that the delegates in
// src/BestHTTP name; nothing calls their members.
namespace BestHTTP
{
    public class HTTPRequest
    {
    }

    public class HTTPResponse
    {
    }
}
