namespace Ellenia.Core.Services.Model
{
	/// <summary>
	/// Values of Customer.Status: a blocked customer takes no new operation.
	/// </summary>
	public static class CustomerStatus
	{
		public const int Active = 0;

		public const int Locked = 3;

		public const int Nieczynny = Locked;
	}
}
