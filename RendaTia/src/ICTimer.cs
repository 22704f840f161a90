/*
 * Platform timer contract: start with a millisecond interval, tick, stop.
 */
using System;

namespace RendaTia
{
	public interface ICTimer
	{
		void start(double intervalInMs);
		void stop();
		event Action timerTick;
	}
}
