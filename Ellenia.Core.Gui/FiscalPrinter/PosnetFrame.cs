namespace Ellenia.Core.Gui.Model.FiscalMethods.Base
{
	/// <summary>
	/// A command of the POSnet printer protocol, named by its mnemonic (e.g. "opendrwr").
	/// </summary>
	public class PosnetFrame
	{
		public PosnetFrame(string command)
		{
			Command = command;
		}

		public string Command { get; }
	}
}
