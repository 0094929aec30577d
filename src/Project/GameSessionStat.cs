/*
 * A serializable type that currently holds no data.
 */
using System;

namespace Project
{
	[Serializable]
	public class GameSessionStat
	{
	}
}
