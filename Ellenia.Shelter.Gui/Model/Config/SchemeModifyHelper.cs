/*
 * Maps scheme kinds to their classes and editors. An integer type code creates an empty scheme,
 * and a scheme instance gets its matching update view model. SchemeTypes lists the codes with
 * display names for the user to choose from. CreateScheme and SchemeTypes both use the six
 * constants declared here, and CreateModel covers the six matching scheme classes.
 */
using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class SchemeModifyHelper : ISchemeHelper
    {
        public const int INPUTS = 1;
        public const int OUTPUTS = 2;
        public const int NOTIFICATIONS = 3;
        public const int VACCINATIONS = 4;
        public const int CURES = 5;
        public const int INSPECION = 6;
        
        public ISchemeUpdateViewModel CreateModel<T>(T item, bool duplicate) where T : Scheme
        {
            // The runtime type is tested in order, and the duplicate flag is passed unchanged to
            // the view model. A scheme matching none of the six classes gives null, so callers
            // must handle null.
            if (item is InputScheme)
                return new InputSchemeUpdateViewModel(item as InputScheme) { Duplicate = duplicate};
            else if (item is OutputScheme)
                return new OutputSchemeUpdateViewModel(item as OutputScheme) { Duplicate = duplicate };
            else if (item is VaccinationScheme)
                return new VaccinationSchemeUpdateViewModel(item as VaccinationScheme) { Duplicate = duplicate };
            else if (item is CureScheme)
                return new CureSchemeUpdateViewModel(item as CureScheme) { Duplicate = duplicate };
            else if (item is InspectionScheme)
                return new InspectionSchemeUpdateViewModel(item as InspectionScheme) { Duplicate = duplicate };
            else if (item is NotificationScheme)
                return new NotificationSchemeUpdateViewModel(item as NotificationScheme) { Duplicate = duplicate };
            return null;
        }

        public Scheme CreateScheme(int type)
        {
            // A code outside the constants, for example 0 or 7, returns null.
            switch (type)
            {
                case INPUTS: return new InputScheme();
                case OUTPUTS: return new OutputScheme();
                case VACCINATIONS: return new VaccinationScheme();
                case CURES: return new CureScheme();
                case INSPECION: return new InspectionScheme();
                case NOTIFICATIONS: return new NotificationScheme();
            }
            return null;
        }

        public IList<SchemaTypeViewModel> SchemeTypes
        {
            get
            {
                // A new list is built on every read, so changes to the returned list are not kept.
                // All six entries pass true as the third argument.
                return new List<SchemaTypeViewModel>()
                {
                    new SchemaTypeViewModel(INPUTS, "Przyjęcia", true),
                    new SchemaTypeViewModel(OUTPUTS, "Wydania", true),
                    new SchemaTypeViewModel(NOTIFICATIONS, "Zgłoszenia", true),
                    new SchemaTypeViewModel(VACCINATIONS, "Szczepienia", true),
                    new SchemaTypeViewModel(CURES, "Leczenie/zabiegi", true),
                    new SchemaTypeViewModel(INSPECION, "Kontrola", true)
                };
            }
        }
    }
}
