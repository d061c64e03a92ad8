/*
 * Edits a store scheme through a StoreSchemeUpdateView. It adds a non-blank number-prefix check
 * ahead of the shared validation and leaves saving to the base class. It also offers a fixed map
 * from document-type codes to labels for external and internal receipts and issues.
 */
using System.Collections.Generic;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model.Config;
using System.Linq.Expressions;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class StoreSchemeUpdateViewModel : SchemeUpdateViewModel<StoreScheme>
    {
        public StoreSchemeUpdateViewModel(StoreScheme item)
            : base(item, new StoreSchemeUpdateView())
        {

        }

        /// <summary>
        /// The empty body replaces the base OnInitialize, and base is not called, so none of its
        /// work runs for this model.
        /// </summary>
        protected override void OnInitialize()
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

        public IDictionary<int, string> DocTypes
        {
            get
            {
                // Each get builds a new dictionary, so callers never share or change one stored
                // map; keys run from 1 to 4.
                return new Dictionary<int, string>
                {
                    {
                        1, "Przyjęcie zewnętrzne"
                    },
                    {
                        2, "Przyjęcie wewnętrzne"
                    },
                    {
                        3, "Wydanie zewnętrzne"
                    },
                    {
                        4, "Wydanie wewnętrzne"
                    },
                };
            }
        }
    }
}
