/*
 * Sets up store inventory views for the Codes base, also passing it the string "mag".
 */
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Services.Model.Stores;
using System.Collections.Generic;

namespace Ellenia.Shelter.Gui.Reports
{
    public class StoreInventoryCodes : Codes<StoreInventoryView>
    {
        public StoreInventoryCodes()
            : base("mag")
        { }

        protected override IDictionary<string, object> GetCodes(StoreInventoryView item)
        {
            // The override adds nothing: every item gets a new, empty dictionary.
            return new Dictionary<string, object>();
        }
    }
}
