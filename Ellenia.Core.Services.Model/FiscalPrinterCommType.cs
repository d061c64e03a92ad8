namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// How the fiscal printer is connected (setting 316).
	/// </summary>
	public enum FiscalPrinterCommType
	{
		RS232 = 0,
		TCP = 1
	}
}
