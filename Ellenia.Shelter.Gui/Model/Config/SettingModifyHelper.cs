/*
 * Opens the editor dialog for one settings dictionary, chosen by setting.Id, and reports whether
 * that dialog's Show returned true. ShowUpdate maps each listed id to an Update method. Each
 * Update method builds a view model from three lambdas over the shared _configService: one loads
 * the company's entries, one asks whether an entry may be deleted, and one saves the edited list
 * and then calls the matching Global reset method. The races editor is the exception and is built
 * with no lambdas. Both services are looked up once in the constructor and are reused by every
 * lambda built later.
 */
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Model.Config;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
    /// <summary>
    /// Holds no state besides the two service references, so one instance can serve any number of
    /// ShowUpdate calls.
    /// </summary>
    public class SettingModifyHelper : ISettingsHelper
    {
        IConfigurationService _configService;
        IStoreService _storeService;

        public SettingModifyHelper()
        {
            // Every load, can-delete and save lambda below calls through these two references.
            _configService = ServiceLocator.GetService<IConfigurationService>();
            _storeService = ServiceLocator.GetService<IStoreService>();
        }

        /// <summary>
        /// Returns whatever the matching Update method returns. An id outside the listed cases,
        /// such as 89 or 95, falls through to false without opening any dialog.
        /// </summary>
        public bool ShowUpdate(Setting setting)
        {
            switch (setting.Id)
            {
                case 80:
                    return UpdateKinds();
                case 81:
                    return UpdateRaces();
                case 82:
                    return UpdateSizes();
                case 83:
                    return UpdateColours();
                case 84:
                    return UpdatePreferences();
                case 85:
                    return UpdateRegions();
                case 86:
                    return UpdateCommunes();
                case 87:
                    return UpdateBoxes();
                case 88:
                    return UpdateVaccines();
                case 92:
                    return UpdateInputTypes();
                case 93:
                    return UpdateOutputTypes();
                case 94:
                    return UpdateConditions();
            }
            return false;
        }

        /// <summary>
        /// The item argument is not read, so a change to any setting calls Global.ResetSettings.
        /// </summary>
        public void Refresh(Setting item)
        {
            Global.ResetSettings();
        }

        bool UpdateKinds()
        {
            // The lambdas read Global.CompanyId and PrincipalHelper.Identity.Name when they run,
            // not when the model is built, so they use the company and user current at that
            // moment. The two strings are captions passed to the generic dictionary dialog.
            var model = new DictionaryUpdateViewModel<Kind>(
                "Definiuj słownik gatunków",
                "Pozycje słownika gatunków",
                () => _configService.GetKinds(Global.CompanyId),
                item => _configService.CanDeleteKind(Global.CompanyId, item.Id),
                items =>
                {
                    // The reset comes after the save, so it runs only if UpdateKinds returns
                    // without throwing.
                    _configService.UpdateKinds(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetKinds();
                }
            );

            return model.Show();
        }

        bool UpdateRaces()
        {
            var model = new RaceUpdateViewModel();
            // RaceUpdateViewModel gets no lambdas from this class. On a true result this method
            // calls Global.ResetKinds rather than a races reset, then reports true.
            if (model.Show())
            {
                Global.ResetKinds();
                return true;
            }
            return false;
        }

        bool UpdateSizes()
        {
            // Follows the same pattern as UpdateKinds but is bound to the size calls of the config
            // service and to Global.ResetSizes.
            var model = new DictionaryUpdateViewModel<Size>(
                "Definiuj słownik rozmiarów zwierząt",
                "Pozycje słownika rozmiarów",
                () => _configService.GetSizes(Global.CompanyId),
                item => _configService.CanDeleteSize(Global.CompanyId, item.Id),
                items =>
                {
                    _configService.UpdateSizes(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetSizes();
                }
            );

            return model.Show();
        }

        bool UpdateColours()
        {
            var model = new DictionaryUpdateViewModel<Colour>(
                "Definiuj słownik umaszczenia zwierząt",
                "Pozycje słownika umaszczenia",
                () => _configService.GetColours(Global.CompanyId),
                item => _configService.CanDeleteColour(Global.CompanyId, item.Id),
                items =>
                {
                    _configService.UpdateColours(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetColours();
                }
            );

            return model.Show();
        }

        bool UpdateConditions()
        {
            // Condition entries are reached through id 94 in ShowUpdate, though this method
            // follows the colours method here.
            var model = new DictionaryUpdateViewModel<Condition>(
                "Definiuj słownik kondycji zwierząt",
                "Pozycje słownika kondycji zwierząt",
                () => _configService.GetConditions(Global.CompanyId),
                item => _configService.CanDeleteCondition(Global.CompanyId, item.Id),
                items =>
                {
                    _configService.UpdateConditions(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetConditions();
                }
            );

            return model.Show();
        }

        bool UpdatePreferences()
        {
            var model = new DictionaryUpdateViewModel<Preference>(
                "Definiuj słownik preferencji adopcji",
                "Pozycje słownika preferencji adopcji",
                () => _configService.GetPreferences(Global.CompanyId),
                item => _configService.CanDeletePreference(Global.CompanyId, item.Id),
                items =>
                {
                    _configService.UpdatePreferences(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetPreferences();
                }
            );

            return model.Show();
        }

        bool UpdateRegions()
        {
            var model = new DictionaryUpdateViewModel<Region>(
                "Definiuj słownik regionów",
                "Pozycje słownika regionów",
                () => _configService.GetRegions(Global.CompanyId),
                item => _configService.CanDeleteRegion(Global.CompanyId, item.Id),
                items =>
                {
                    _configService.UpdateRegions(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetRegions();
                }
            );
            return model.Show();
        }

        bool UpdateCommunes()
        {
            // CommuneUpdateViewModel, BoxUpdateViewModel and VaccineUpdateViewModel take no
            // captions, only the load, can-delete and save lambdas.
            var model = new CommuneUpdateViewModel(
                () => _configService.GetCommunes(Global.CompanyId),
                item => _configService.CanDeleteCommune(Global.CompanyId, item.Id),
                items =>
                {
                    _configService.UpdateCommunes(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetCommunes();
                }
            );
            return model.Show();
        }

        bool UpdateBoxes()
        {
            var model = new BoxUpdateViewModel(
                () => _configService.GetBoxes(Global.CompanyId),
                item => _configService.CanDeleteBox(Global.CompanyId, item.Id),
                items =>
                {
                    _configService.UpdateBoxes(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetBoxes();
                }
            );
            return model.Show();
        }

        bool UpdateVaccines()
        {
            // For vaccines, the save lambda is invoked from VaccineUpdateViewModel.OnSaving with a
            // copied list of the dialog's items.
            var model = new VaccineUpdateViewModel(
                () => _configService.GetVaccines(Global.CompanyId),
                item => _configService.CanDeleteVaccine(Global.CompanyId, item.Id),
                items =>
                {
                    _configService.UpdateVaccines(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetVaccines();
                }
            );
            return model.Show();
        }

        bool UpdateInputTypes()
        {
            // Input and output types share InputOutputTypeUpdateViewModel. The two differ only in
            // the type argument, the captions and the config service calls bound in.
            var model = new InputOutputTypeUpdateViewModel<InputType>(
                "Definiuj słownik przyjęć zwierząt",
                "Pozycje słownika przyjęć",
                () => _configService.GetInputTypes(Global.CompanyId),
                item => _configService.CanDeleteInputType(Global.CompanyId, item.Id),
                items =>
                {
                    _configService.UpdateInputTypes(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetInputTypes();
                }
            );
            return model.Show();
        }

        bool UpdateOutputTypes()
        {
            var model = new InputOutputTypeUpdateViewModel<OutputType>(
                "Definiuj słownik wydań zwierząt",
                "Pozycje słownika wydań",
                () => _configService.GetOutputTypes(Global.CompanyId),
                item => _configService.CanDeleteOutputType(Global.CompanyId, item.Id),
                items =>
                {
                    _configService.UpdateOutputTypes(Global.CompanyId, PrincipalHelper.Identity.Name, items);
                    Global.ResetOutputTypes();
                }
            );
            return model.Show();
        }
    }
}
