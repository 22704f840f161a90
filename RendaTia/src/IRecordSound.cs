/*
 * Platform recording contract: start recording with a path, then stop.
 */
namespace RendaTia
{
	public interface IRecordSound
	{
		void Start(string path);
		void Stop();
	}
}
