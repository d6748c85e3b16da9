/*
 * Callback reporting a request's downloaded amount and its total download length as ints.
 */
namespace BestHTTP
{
	public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);
}
