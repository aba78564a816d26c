namespace Syrofen.Water.Darwin.Designer.Engine.Loader
{
	/// <summary>
	/// One item of a demand set: a demand pattern and its base demand.
	/// </summary>
	public class DemandSetItem
	{
		#region Members

		private int m_patternId;
		private float m_baseDemand;

		#endregion

		#region Constructors

		public DemandSetItem(int patternId, float baseDemand)
		{
			m_patternId = patternId;
			m_baseDemand = baseDemand;
		}

		#endregion
	}
}
