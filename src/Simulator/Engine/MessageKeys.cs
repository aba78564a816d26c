namespace Syrofen.Water.Darwin.Designer.Engine
{
	/// <summary>
	/// The keys, and by their values the ids, of the messages that the designer's engines record against the user's data.
	/// </summary>
	public enum MessageKeys
	{
		UndefinedPipeGroupReference = 1,
		InvalidPipeGroupReference,
		UndefinedPipeGroupOptionReference,
		InvalidPipeGroupOptionReference,
		UndefinedPipeConfigurationReferenceNoDiameter,
		InvalidPipeConfigurationReferenceNoDiameter,
		UndefPipeRefPipeGroupCollection,
		IncorrectPipeRefPipeGroupCollection,
		PipeDiameterMismatch,
		PipeAlreadyAssignedDesignGroup
	}
}
