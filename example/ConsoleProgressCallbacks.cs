using System;
using Syrofen.Water.Darwin.Designer.Engine;

namespace Syrofen.Water.Darwin.Designer.Engine.Cost.Example
{
	/// <summary>
	/// The host's side of the engine's progress: prints what it is told.
	/// </summary>
	public class ConsoleProgressCallbacks : IDarwinDesignerEngineProgressCallbacks
	{
		public void OnSingleRunFinished(string message)
		{
			Console.WriteLine("Host told: " + message);
		}
	}
}
