/*
 * Common shape for list items: a read-only Id plus a settable sequence and description.
 */
namespace Ellenia.Shelter.Services.Model.Config
{
    public interface IDictionaryItem
    {
        int Id { get; }
        int Sequence { get; set; }
        string Description { get; set; }
    }
}
