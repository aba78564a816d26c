namespace Syrofen.Water.Darwin.Designer.Engine
{
	/// <summary>
	/// What the host implements to be told of a designer engine's progress.
	/// </summary>
	public interface IDarwinDesignerEngineProgressCallbacks
	{
		/// <summary>
		/// Receives the text the host should show once a single run completes.
		/// </summary>
		void OnSingleRunFinished(string message);
	}
}
