/*
 * Maps one sanitization list row to named report values (date, remarks, box, user name and
 * cleaning products description) under short keys. The base receives "dez", and the list's print
 * command feeds all current rows through GetTableCodes.
 */
using System.Collections.Generic;
using Ellenia.Core.Service.Model.Reports;
using Ellenia.Shelter.Services.Model.Sanitizations;

namespace Ellenia.Shelter.Gui.Reports
{
    public class SanitizationViewCodes : Codes<SanitizationView>
    {
        public SanitizationViewCodes()
            : base("dez")
        {          
        }

        protected override IDictionary<string, object> GetCodes(SanitizationView item)
        {
            return new Dictionary<string, object>
                       {
                           { "data", item.Date },
                           { "uwagi", item.Remarks },
                           { "boks", item.Box },                           
                           { "prac", item.UserName },                           
                           { "srodki_czyst", item.CleaningProductsDesc }
                       };
        }
    }
}
