/*
 * Contract for a protocol that reports whether it is closed and processes its pending events.
 */
namespace BestHTTP
{
	public interface IProtocol
	{
		bool IsClosed { get; }

		void HandleEvents();
	}
}
