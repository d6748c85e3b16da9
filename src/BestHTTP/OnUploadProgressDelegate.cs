/*
 * Callback reporting a request's uploaded amount and its total upload length as longs.
 */
namespace BestHTTP
{
	public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);
}
