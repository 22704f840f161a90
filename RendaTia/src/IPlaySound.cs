/*
 * Platform audio contract: play or stop a file, query its times.
 */
namespace RendaTia
{
	public interface IPlaySound
	{
		void PlaySound(string filePath);
		void StopSound();
		double GetSoundTotalTime();
		double GetSoundCurrentTime();
		bool IsMediaPlaying();
	}
}
