namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Protocol of the fiscal printer (setting 304).
	/// </summary>
	public enum FiscalPrinterProtocol
	{
		Elzab = 0,
		Thermal = 1,
		POSnet = 2,
		Novitus = 3
	}
}
