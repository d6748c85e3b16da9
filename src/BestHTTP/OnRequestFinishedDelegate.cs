/*
 * Callback that receives a finished request together with its response object.
 */
namespace BestHTTP
{
	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
