/*
 * The same three levels and values as BalanceWarning, here for sales warnings.
 */
namespace Ellenia.Shelter.Services.Model
{
    public enum SalesWarning
    {
        Disabled = 0x0,
        Enabled = 0x1,
        Blocade = 0x2
    }
}
