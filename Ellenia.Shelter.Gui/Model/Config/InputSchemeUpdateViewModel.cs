/*
 * Edits an input scheme in a dialog on the shared scheme editing base, adding a number-prefix
 * check, an input-type choice and an optional quarantine. While editing, the quarantine values
 * live in the view model's own fields. They are written back to the scheme only in OnSaving, where
 * a cleared SetQuarantine nulls both values. OnInitialize sets SetQuarantine from the stored
 * quarantine, and that setter loads the editable fields.
 */
using System.Linq;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Shelter.Gui.View.Config;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
    public class InputSchemeUpdateViewModel : SchemeUpdateViewModel<InputScheme>
    {
        public InputSchemeUpdateViewModel(InputScheme item)
            : base(item, new InputSchemeUpdateView())
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The SetQuarantine setter copies Item's quarantine and margin into the editable
            // fields. So this line loads them, or clears them when the stored quarantine has no
            // value.
            SetQuarantine = Item.Quarantine.HasValue;
        }

        protected override bool OnValidate(int page)
        {
            Validate(() => NumberPrefix, x => string.IsNullOrWhiteSpace(x), "Prefiks numeru nie może być pusty");
            return base.OnValidate(page);
        }

        protected override bool OnSaving()
        {
            // The margin is kept only with quarantine switched on. For example, SetQuarantine
            // false with Quarantine 14 stores null for both.
            Item.Quarantine = SetQuarantine ? Quarantine : null;
            Item.QuarantineMargin = SetQuarantine ? QuarantineMargin : null;
            return base.OnSaving();
        }

        public InputType InputType
        {
            // The match is by Id, so the view gets the instance held in the InputTypes list it
            // binds to. The result is null when no entry matches.
            get { return InputTypes.FirstOrDefault(x => x.Id == Item.InputType.Id); }
            set
            {
                Item.InputType = value;
                OnPropertyChanged(() => InputType);
                // Notifications for the quarantine properties are raised here too, so bindings on
                // them refresh when the type changes.
                OnPropertyChanged(() => SetQuarantine);
                OnPropertyChanged(() => Quarantine);
                OnPropertyChanged(() => QuarantineMargin);
            }
        }

        public System.Collections.Generic.IList<InputType> InputTypes
        {
            get { return Global.InputTypes; }
        }

        private bool _setQuarantine;
        public bool SetQuarantine
        {
            get { return _setQuarantine; }
            set
            {
                SetProperty(ref _setQuarantine, value, () => SetQuarantine);
                // Switching on restores the values stored on Item, not earlier edits. Switching
                // off blanks the fields but leaves Item unchanged until saving.
                Quarantine = value ? Item.Quarantine : null;
                QuarantineMargin = value ? Item.QuarantineMargin : null;
            }
        }

        private int? _quarantine;
        public int? Quarantine
        {
            get { return _quarantine; }
            set { SetProperty(ref _quarantine, value, () => Quarantine); }
        }

        private int? _quarantineMargin;
        public int? QuarantineMargin
        {
            get { return _quarantineMargin; }
            set { SetProperty(ref _quarantineMargin, value, () => QuarantineMargin); }
        }
    }
}
