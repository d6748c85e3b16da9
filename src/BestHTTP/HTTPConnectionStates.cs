/*
 * Lifecycle states an HTTP connection moves through, from Initial to Closed.
 */
namespace BestHTTP
{
	internal enum HTTPConnectionStates
	{
		Initial,
		Processing,
		Redirected,
		Upgraded,
		WaitForProtocolShutdown,
		WaitForRecycle,
		Free,
		AbortRequested,
		TimedOut,
		Closed
	}
}
