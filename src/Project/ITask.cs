/*
 * Task contract with Execute, a read-only float Progress and an IsDone flag.
 */
using System;

namespace Project
{
	public interface ITask
	{
		void Execute();
		float Progress
		{
			get;
		}
		bool IsDone
		{
			get;
		}
	}
}
