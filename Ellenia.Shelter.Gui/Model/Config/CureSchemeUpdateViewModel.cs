/*
 * Edit dialog for a cure scheme built on the shared SchemeUpdateViewModel. It adds a check that
 * the number prefix is not blank, plus the list of cure types offered in the view.
 */
using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class CureSchemeUpdateViewModel : SchemeUpdateViewModel<CureScheme>
    {
        public CureSchemeUpdateViewModel(CureScheme item)
            : base(item, new CureSchemeUpdateView())
        {
        }

        protected override bool OnValidate(int page)
        {
            Validate(() => NumberPrefix, x => string.IsNullOrWhiteSpace(x), "Prefiks numeru nie może być pusty");

            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            return base.OnSaving();
        }

        /// <summary>
        /// Builds a new dictionary on every read, mapping the codes 1 to 4 to their display labels.
        /// </summary>
        public IDictionary<int, string> CureTypes
        {
            get
            {
                return new Dictionary<int, string>
                {
                    { 1, "Leczenie" },
                    { 2, "Zabieg" },
                    { 3, "Sterylizacja" },
                    { 4, "Odrobaczenie" }
                };
            }
        }
    }
}
