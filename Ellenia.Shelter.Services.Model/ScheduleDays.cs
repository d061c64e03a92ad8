/*
 * Schedule offsets: None (0), Today (1), one to seven days before (2 to 8) and one to seven days
 * after (9 to 15), so every value fits in four bits.
 */
namespace Ellenia.Shelter.Services.Model
{
    public enum ScheduleDays
    {
        None = 0x0,
        Today = 0x1,

        OneDayBefore = 0x2,
        TwoDaysBefore = 0x3,
        ThreeDaysBefore = 0x4,
        FourDaysBefore = 0x5,
        FiveDaysBefore = 0x6,
        SixDaysBefore = 0x7,
        SevenDaysBefore = 0x8,
        
        OneDayAfter = 0x9,
        TwoDaysAfter = 0xA,
        ThreeDaysAfter = 0xB,
        FourDaysAfter = 0xC,
        FiveDaysAfter = 0xD,
        SixDaysAfter = 0xE,
        SevenDaysAfter = 0xF,

        // Names under which ScheduleService reads the same values.
        Disabled = None,
        /// <summary>
        /// Each alias shares its value with a named member, so OneDay is 9 and OneWeek is 15.
        /// Enum.ToString on such a value may return either name.
        /// </summary>
        OneDay = OneDayAfter,
        TwoDays = TwoDaysAfter,
        ThreeDays = ThreeDaysAfter,
        FourDays = FourDaysAfter,
        FiveDays = FiveDaysAfter,
        SixDays = SixDaysAfter,
        OneWeek = SevenDaysAfter,
        OneWeekBefore = SevenDaysBefore
    }
}
