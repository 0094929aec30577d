/*
 * Interface that gets and sets a single float progress value.
 */
using System;

namespace Project.Progresses
{
	public interface IProgress
	{
		float GetProgress();
		void SetProgress(float value);
	}
}
