/*
 * Read-only load-status contract: title, float progress, completion flag, error flag and error
 * text.
 */
using System;

namespace Project
{
	public interface ILoadRequest
	{
		string Title
		{
			get;
		}
		float Progress
		{
			get;
		}
		bool IsDone
		{
			get;
		}
		bool HasError
		{
			get;
		}
		string ErrorText
		{
			get;
		}
	}
}
