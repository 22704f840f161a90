/*
 * Contract for showing an interstitial ad by unit and reporting dismissal.
 */
using System;

namespace RendaTia
{
	public interface IAdmobInterstitial
	{
		void Show(string adUnit);
		event Action Dismissed;
	}
}
