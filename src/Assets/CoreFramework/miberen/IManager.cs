/*
 * Contract for managers: each one exposes a single parameterless Dispose method.
 */
namespace miberen
{
	public interface IManager
	{
		void Dispose();
	}
}
