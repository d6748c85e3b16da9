/*
 * Callback given the original request, its response and the redirect target, returning a bool.
 */
using System;

namespace BestHTTP
{
	public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);
}
