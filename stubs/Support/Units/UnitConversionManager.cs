// Stand-in for the maker's Syrofen.Support.Units.UnitConversionManager: converts a value from storage units
// (metres) to the unit asked for. Unit costs and Darcy-Weisbach roughness have no display unit here: they stay as stored.
namespace Syrofen.Support.Units
{
	public class UnitConversionManager
	{
		#region Enumerations

		public enum UnitIndex
		{
			Inches,
			Meters,
			CurrencyPerLengthMeasure,
			DarcyWeisbachAbsoluteRoughness
		}

		#endregion

		#region Methods

		public static double ConvertFromStorage(double value, UnitIndex unitIndex)
		{
			if (unitIndex == UnitIndex.Inches)
			{
				return value / 0.0254;
			}
			return value;
		}

		#endregion
	}
}
