/*
 * One statistic table row holding an indent level, a caption and a count. The parameterless
 * constructor gives an all-empty spacer row, with Count left null.
 */
namespace Ellenia.Shelter.Gui.Model
{
    public class StatisticItemView
    {
        public StatisticItemView()
        {
        }

        public StatisticItemView(int level, string description, int count)
        {
            Level = level;
            Description = description;
            Count = count;
        }

        public int Level { get; set; }

        public string Description { get; set; }

        public int? Count { get; set; }
    }
}
