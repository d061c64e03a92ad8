/*
 * Three balance warning levels, Disabled, Enabled and Blocade, with values 0 to 2.
 */
namespace Ellenia.Shelter.Services.Model
{
    public enum BalanceWarning
    {
        Disabled = 0x0,
        Enabled = 0x1,
        Blocade = 0x2
    }
}
