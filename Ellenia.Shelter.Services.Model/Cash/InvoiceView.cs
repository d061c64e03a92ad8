/*
 * Class with no members, so it holds no data and has no behaviour.
 */
namespace Ellenia.Shelter.Services.Model.Cash
{
	public class InvoiceView
	{
	}
}
