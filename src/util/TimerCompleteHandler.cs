/*
 * Parameterless void callback type that Timer raises when its period elapses.
 */
namespace util
{
	public delegate void TimerCompleteHandler();
}
