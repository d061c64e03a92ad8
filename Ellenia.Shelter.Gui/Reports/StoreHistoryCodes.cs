/*
 * Sets up store history views for the Codes base, passing it the same "mag" string.
 */
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Services.Model.Stores;
using System.Collections.Generic;

namespace Ellenia.Shelter.Gui.Reports
{
    public class StoreHistoryCodes : Codes<StoreHistoryView>
    {
        public StoreHistoryCodes()
            : base("mag")
        { }

        protected override IDictionary<string, object> GetCodes(StoreHistoryView item)
        {
            // Each call returns a new, empty dictionary, so no keys are produced.
            return new Dictionary<string, object>();
        }
    }
}
