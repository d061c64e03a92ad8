/*
 * Edits a notification scheme in a dialog on the shared scheme editing base. It adds a check that
 * the number prefix is not blank, and it exposes the global notification type names, keyed by
 * integer, for the view to choose from.
 */
using System.Collections.Generic;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class NotificationSchemeUpdateViewModel : SchemeUpdateViewModel<NotificationScheme> 
    {
        public NotificationSchemeUpdateViewModel(NotificationScheme item)
            : base(item, new NotificationSchemeUpdateView())
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        protected override bool OnValidate(int page)
        {
            // The prefix check is registered before the base runs its own validation for the given
            // page.
            Validate(() => NumberPrefix, x => string.IsNullOrWhiteSpace(x), "Prefiks numeru nie może być pusty");
            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            return base.OnSaving();
        }

        public IDictionary<int, string> NotificationTypes { get { return Global.NotificationTypes; } }
     }
}
