/*
 * Sets up store views for the Codes base with the string "mag".
 */
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Services.Model.Stores;
using System.Collections.Generic;

namespace Ellenia.Shelter.Gui.Reports
{
    public class StoreCodes : Codes<StoreView>
    {
        public StoreCodes()
            : base("mag")
        { }

        protected override IDictionary<string, object> GetCodes(StoreView item)
        {
            // A fresh empty dictionary is returned for every item, so no keys exist.
            return new Dictionary<string, object>();
        }
    }
}
