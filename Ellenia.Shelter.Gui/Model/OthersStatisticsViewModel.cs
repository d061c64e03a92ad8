/*
 * Lists stored report definitions and lets the user print or export the selected one. Each run
 * passes through the same steps: OnReport picks a builder by the report's Kind, and the builder
 * opens a filter dialog with the criteria that fit that report. If the dialog is confirmed,
 * GetItems loads the matching rows through a loader from the events service. The rows then go to
 * ShowReport for a printout from the report's template, or to ShowExport for a semicolon-separated
 * UTF-8 CSV. The three service fields are filled in OnInitialize and shared by all later calls, so
 * they must be set before any command or list load runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Autofac;
using Ellenia.Core.Gui;
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Extensions;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Gui.Model.Statistics;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Statistics;
using System.Security.Principal;

namespace Ellenia.Shelter.Gui.Model
{
    /// <summary>
    /// View model over Report definitions. Most logic is in the per-kind builders, which differ
    /// only in their filter criteria, row type, sort order and export columns.
    /// </summary>
    public class OthersStatisticsViewModel : ListViewModel<Report>
    {
        #region Fields

        /// <summary>
        /// Supplies data loaders for the list and for every report query, plus the animal data and
        /// pictures used by the animal-card report.
        /// </summary>
        private IEventsService _eventsService;
        /// <summary>
        /// Used only to read the company's output, vaccination and cure schemes, which fill the
        /// scheme dropdowns in the filters.
        /// </summary>
        private IConfigurationService _configurationService;
        /// <summary>
        /// Used only to delete report definitions.
        /// </summary>
        private IStatisticsService _statisticsService;

        #endregion

        #region Methods

        /// <summary>
        /// Print, export, edit and delete share IsSelectedItem as their can-execute check, so
        /// OnReport, OnEdit(false) and OnDelete can read SelectedItem. Insert has no such check
        /// because it edits a new Report.
        /// </summary>
        protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
        {
            return mcBuilder
                .AddNewCommand(new DelegateCommand(() => OnReport(false), IsSelectedItem), Resources.CMD_REPORTS_PRINT, Resources.CMD_REPORTS_PRINT_TOOLTIP, "600", "print.png", Key.Return)
                .AddNewCommand(new DelegateCommand(() => OnReport(true), IsSelectedItem), Resources.CMD_REPORTS_EXPORT, Resources.CMD_REPORTS_EXPORT_TOOLTIP, "600", "export.png", Key.F4)
                .AddNewCommand(new DelegateCommand(() => OnEdit(true)), Resources.CMD_REPORTS_INSERT, Resources.CMD_REPORTS_INSERT_TOOLTIP, "600", "add.png", Key.F4)
                .AddNewCommand(new DelegateCommand(() => OnEdit(false), IsSelectedItem), Resources.CMD_REPORTS_EDIT, Resources.CMD_REPORTS_EDIT_TOOLTIP, "600", "edit.png", Key.F4)
                .AddNewCommand(new DelegateCommand(OnDelete, IsSelectedItem), Resources.CMD_REPORTS_DELETE, Resources.CMD_REPORTS_DELETE_TOOLTIP, "600", "delete.png", Key.F4)
                .ToList();
        }

        /// <summary>
        /// Backs the list with a VirtualizingCollection that uses a page size of 100, rather than
        /// loading every definition at once. Rows are sorted by Kind, then Id.
        /// </summary>
        protected override IList<Report> BuildItems()
        {
            var loader = _eventsService.GetDataLoader(typeof (Report));
            loader.SetSort(new[] { Order.Asc("Kind"), Order.Asc("Id") });
            return new VirtualizingCollection<Report>(loader, 100);
        }

        /// <summary>
        /// The services are resolved before base.OnInitialize is called, so the fields are assigned
        /// before any later use. BuildItems, for example, dereferences _eventsService.
        /// </summary>
        protected override void OnInitialize()
        {
            _eventsService = ServiceLocator.GetService<IEventsService>();
            _configurationService = ServiceLocator.GetService<IConfigurationService>();
            _statisticsService = ServiceLocator.GetService<IStatisticsService>();

            base.OnInitialize();
        }

        /// <summary>
        /// The definition dialog gets either a fresh Report (insert) or the selected one (edit).
        /// The list is reloaded only when Show returns true, so a cancelled dialog leaves it
        /// unchanged.
        /// </summary>
        private void OnEdit(bool isNew)
        {
            var viewModel = new Reports.DefineReportViewModel();
            if (viewModel.Show(isNew ? new Report() : SelectedItem))
                RefreshItems();
        }

        /// <summary>
        /// The delete call passes the company id and the current user's name along with the report
        /// id. Deletion happens only if the user confirms the question.
        /// </summary>
        private void OnDelete()
        {
            if (MessageBox.ShowQuestion("Czy na pewno chcesz usunąć wybraną definicję raportu. Po usunięciu definicji nie będzie można generować tego raportu."))
                _statisticsService.DeleteReport(SelectedItem.Id, Global.CompanyId, PrincipalHelper.Identity.Name);
            // RefreshItems runs whether or not the user confirmed, so the list is reloaded after a
            // declined prompt as well.
            RefreshItems();
        }

        /// <summary>
        /// Dispatches on the selected definition's Kind. If Kind matches none of the cases, nothing
        /// happens and the user gets no message.
        /// </summary>
        private void OnReport(bool export)
        {
            switch (SelectedItem.Kind)
            {
                case Report.INPUTS:
                    AnimalInputs(SelectedItem, export);
                    break;
                case Report.INPUTS_ANIMAL_CARDS:
                    AnimalInputsAnimalCards(SelectedItem, export);
                    break;
                case Report.STAYING:
                    AnimalStaying(SelectedItem, export);
                    break;
                case Report.OUTPUTS:
                    AnimalOutputs(SelectedItem, export);
                    break;
                case Report.VACCINATIONS:
                    AnimalVaccinations(SelectedItem, export);
                    break;
                case Report.NOT_VACCINATIONS:
                    AnimalNotVaccinations(SelectedItem, export);
                    break;
                case Report.CURES:
                    AnimalCures(SelectedItem, export);
                    break;
                case Report.STERILIZED:
                    AnimalCastrations(SelectedItem, export);
                    break;
                case Report.NOT_STERILIZED:
                    AnimalNoCastrations(SelectedItem, export);
                    break;
                case Report.INSPECTIONS:
                    AnimalInspections(SelectedItem, export);
                    break;
                case Report.WALKS:
                    AnimalWalks(SelectedItem, export);
                    break;
            }
        }

        /// <summary>
        /// Intake report. The period filter applies to InputDate, and the list is sorted by that
        /// date.
        /// </summary>
        private void AnimalInputs(Report report, bool export)
        {
            var model = new OthersStatisticsFilterModel(report,
                new List<CriterionViewModel>
                {
                    new PeriodCriterionViewModel("Okres:", "InputDate"),
                    new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                    new DictionaryCriterionViewModel("Gmina:", "IdCommune", Global.Communes.ToDictionary(k => k.Id, v => v.ShortName).WithEmpty()),
                    new DictionaryCriterionViewModel("Typ przyjęcia:", "IdInputType", Global.InputTypes.ToDictionary(k => k.Id, v => v.Description).WithEmpty())
                });
            if (model.Show())
            {
                var items = GetItems<AnimalInView>(model.BuildCriterions(), new List<Order> { Order.Asc("InputDate") });
                // Each CSV line holds the short date, intake number, input type description, chip
                // number, commune and days. If the IdInputType has no matching entry, the ?.
                // yields null and string.Format writes an empty field.
                if (export)
                    ShowExport(report, items.Select(x => string.Format("{0:d};{1};{2};{3};{4};{5}", x.InputDate, x.InputNo, Global.InputTypes.FirstOrDefault(k => k.Id == x.IdInputType)?.Description, x.ChipNo, x.Commune, x.Days)));
                else
                    ShowReport(report, () => new AnimalRegistryInCodes(model.Period).GetTableCodes(items, false), model.CriterionDescription);
            }
        }

        /// <summary>
        /// Same query, CSV columns and printout as AnimalInputs. The one difference is the period
        /// criterion, which is built from both InputDate and OutputDate.
        /// </summary>
        private void AnimalStaying(Report report, bool export)
        {
            var periodCriterionViewModel = new PeriodStayingCriterionViewModel("Okres:", "InputDate", "OutputDate");
            var model = new OthersStatisticsFilterModel(report,
                new List<CriterionViewModel>
                {
                    periodCriterionViewModel,
                    new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                    new DictionaryCriterionViewModel("Gmina:", "IdCommune", Global.Communes.ToDictionary(k => k.Id, v => v.ShortName).WithEmpty()),
                    new DictionaryCriterionViewModel("Typ przyjęcia:", "IdInputType", Global.InputTypes.ToDictionary(k => k.Id, v => v.Description).WithEmpty())
                });
            if (model.Show())
            {
                // The criteria list comes from BuildCriterions and goes to GetItems without any
                // extra conditions added.
                var criterias = model.BuildCriterions();
                var items = GetItems<AnimalInView>(criterias, new List<Order> { Order.Asc("InputDate") });
                if (export)
                    ShowExport(report, items.Select(x => string.Format("{0:d};{1};{2};{3};{4};{5}", x.InputDate, x.InputNo, Global.InputTypes.FirstOrDefault(k => k.Id == x.IdInputType)?.Description, x.ChipNo, x.Commune, x.Days)));
                else
                    ShowReport(report, () => new AnimalRegistryInCodes(model.Period).GetTableCodes(items, false), model.CriterionDescription);
            }
        }

        /// <summary>
        /// Output report. The scheme dropdown starts empty and is filled from the schemes loaded up
        /// front.
        /// </summary>
        private void AnimalOutputs(Report report, bool export)
        {
            var schemes = _configurationService.GetOutputSchemes(Global.CompanyId);
            var outputSchemeCriterionViewModel = new DictionaryCriterionViewModel("Schemat operacji:", "IdOutputSchema", new Dictionary<int, string>());
            // When the output type changes, the scheme choices are replaced with the schemes whose
            // IdOutputType equals the new value. The schemes are fetched once per report run, not
            // on each change.
            Action<int> onOutputTypeChanged = x => { outputSchemeCriterionViewModel.Values = schemes.Where(y => y.IdOutputType == x).ToDictionary(k => k.Id, v => v.Name); };
            var model = new OthersStatisticsFilterModel(report, new List<CriterionViewModel>
            {
                new PeriodCriterionViewModel("Okres:", "OutputDate"),
                new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                new DictionaryCriterionViewModel("Gmina:", "IdCommune", Global.Communes.ToDictionary(k => k.Id, v => v.ShortName).WithEmpty()),
                new DictionaryCriterionViewModel("Typ wydania:", "IdOutputType", Global.OutputTypes.ToDictionary(k => k.Id, v => v.Description).WithEmpty(), -1, false, onOutputTypeChanged),
                outputSchemeCriterionViewModel,
                new DictionaryCriterionViewModel("Rodzaj kontroli:", "InspectionType", Global.InspectionTypes.WithEmpty())
            });
            // The rows are AnimalOutView, sorted by OutputDate.
            if (model.Show())
            {
                var items = GetItems<AnimalOutView>(model.BuildCriterions(), new List<Order> { Order.Asc("OutputDate") });
                if (export)
                    ShowExport(report, items.Select(x => string.Format("{0:d};{1};{2};{3};{4};{5}", x.OutputDate, x.ChipNo, x.Name, x.Customer, x.Address, x.OutputRemarks)));
                else
                    ShowReport(report, () => new AnimalRegistryOutCodes().GetTableCodes(items, false), model.CriterionDescription);
            }
        }

        /// <summary>
        /// Vaccination report. The filter combines a period on Date, kind, commune, shelter status,
        /// vaccination scheme and vaccine.
        /// </summary>
        private void AnimalVaccinations(Report report, bool export)
        {
            var schemes = _configurationService.GetVaccinationSchemes(Global.CompanyId);
            var model = new OthersStatisticsFilterModel(report, new List<CriterionViewModel>
            {
                new PeriodCriterionViewModel("Okres:", "Date"),
                new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                new DictionaryCriterionViewModel("Gmina:", "IdCommune", Global.Communes.ToDictionary(k => k.Id, v => v.ShortName).WithEmpty()),
                new DictionaryCriterionViewModel("Przebywa w schronisku:", "Status", Global.YesNo.WithEmpty(), (p, v) =>
                {
                    switch (v)
                    {
                        case 1:
                            return Expression.Lt(p, Animal.OUT);
                        case 2:
                            return Expression.Ge(p, Animal.OUT);
                        default:
                            return null;
                    }
                }),
                new DictionaryCriterionViewModel("Rodzaj szczepienia:", "IdSchema", schemes.ToDictionary(k => k.Id, v => v.Name).WithEmpty()),
                new DictionaryCriterionViewModel("Szczepionka:", "IdVaccine", Global.Vaccines.ToDictionary(k => k.Id, v => v.ToString()).WithEmpty())
            });
            if (model.Show())
            {
                // The rows are VaccinationView, ordered by vaccination date.
                var items = GetItems<VaccinationView>(model.BuildCriterions(), new List<Order> { Order.Asc("Date") });
                if (export)
                    ShowExport(report, items.Select(x => string.Format("{0};{1};{2};{3};{4:d};{5};{6};{7}", x.AnimalName, Animal.GetSexInfo(x.Sex), x.Race, Animal.GetAgeInfo(x.DateOfBirth), x.Date, x.Schema, x.UserName, x.ValidDate)));
                else
                    ShowReport(report, () => new VaccinationViewCodes().GetTableCodes(items, false), model.CriterionDescription);
            }
        }

        /// <summary>
        /// Lists animals lacking a valid vaccination. The scheme dropdown here is built without
        /// WithEmpty and takes the extra arguments 0 and true.
        /// </summary>
        private void AnimalNotVaccinations(Report report, bool export)
        {
            var schemes = _configurationService.GetVaccinationSchemes(Global.CompanyId);
            var model = new OthersStatisticsFilterModel(report, new List<CriterionViewModel>
            {
                new DictionaryCriterionViewModel("Rodzaj szczepienia:", "IdSchema", schemes.ToDictionary(k => k.Id, v => v.Name), 0, true),
                new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty())
            });
            if (model.Show())
            {
                var criterions = model.BuildCriterions();
                // Added after the dialog's own criteria. A row passes if LastSchemaId is null or
                // VaccineValidDate is on or before today. For example, a vaccination valid until
                // yesterday passes, and one valid until tomorrow does not.
                criterions.Add(Expression.Or(Expression.IsNull("LastSchemaId"), Expression.Le("VaccineValidDate", DateTime.Today)));
                // The rows are sorted by box id.
                var items = GetItems<AnimalNoVaccinationView>(criterions, new List<Order> { Order.Asc("IdBox") });
                if (export)
                    ShowExport(report, items.Select(x => string.Format("{0};{1};{2};{3};{4};{5};{6}", x.Name, Ellenia.Shelter.Services.Model.Animals.Animal.GetSexInfo(x.Sex), x.Race, Ellenia.Shelter.Services.Model.Animals.Animal.GetAgeInfo(x.DateOfBirth), x.Box, x.VaccineSymbol, x.VaccineValidDate)));
                else
                    ShowReport(report, () => new AnimalNoVaccinationCodes().GetTableCodes(items, false), model.CriterionDescription);
            }
        }

        /// <summary>
        /// Treatment report. It uses the same period, kind, commune and status filters as
        /// AnimalVaccinations, with cure schemes in place of vaccination schemes.
        /// </summary>
        private void AnimalCures(Report report, bool export)
        {
            var schemes = _configurationService.GetCureSchemes(Global.CompanyId);
            var model = new OthersStatisticsFilterModel(report, new List<CriterionViewModel>
            {
                new PeriodCriterionViewModel("Okres:", "Date"),
                new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                new DictionaryCriterionViewModel("Gmina:", "IdCommune", Global.Communes.ToDictionary(k => k.Id, v => v.ShortName).WithEmpty()),
                new DictionaryCriterionViewModel("Przebywa w schronisku:", "Status", Global.YesNo.WithEmpty(), (p, v) =>
                {
                    switch (v)
                    {
                        case 1:
                            return Expression.Lt(p, Animal.OUT);
                        case 2:
                            return Expression.Ge(p, Animal.OUT);
                        default:
                            return null;
                    }
                }),
                new DictionaryCriterionViewModel("Rodzaj zabiegu:", "IdSchema", schemes.ToDictionary(k => k.Id, v => v.Name))
            });
            if (model.Show())
            {
                var items = GetItems<CureView>(model.BuildCriterions(), new List<Order> { Order.Asc("Date") });
                if (export)
                    ShowExport(report, items.Select(x => string.Format("{0};{1};{2};{3};{4:d};{5};{6};{7};{8}", x.AnimalName, Animal.GetSexInfo(x.Sex), x.Race, Animal.GetAgeInfo(x.DateOfBirth), x.Date, x.Schema, x.Diagnosis, x.Remarks, x.UserName)));
                else
                    ShowReport(report, () => new CureViewCodes().GetTableCodes(items, false), model.CriterionDescription);
            }
        }

        /// <summary>
        /// Sterilization report. The period filter applies to the Castration date, and rows are
        /// sorted by it.
        /// </summary>
        private void AnimalCastrations(Report report, bool export)
        {
            var model = new OthersStatisticsFilterModel(report, new List<CriterionViewModel>
            {
                new PeriodCriterionViewModel("Okres:", "Castration"),
                new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                new DictionaryCriterionViewModel("Gmina:", "IdCommune", Global.Communes.ToDictionary(k => k.Id, v => v.ShortName).WithEmpty())
            });
            if (model.Show())
            {
                var items = GetItems<AnimalInView>(model.BuildCriterions(), new List<Order> { Order.Asc("Castration") });
                if (export)
                    ShowExport(report, items.Select(x => string.Format(";{0};{1};{2};{3};{4};{5:d}", x.Name, x.ChipNo, x.SexDesc, x.Race, Animal.GetAgeInfo(x.DateOfBirth), x.Castration)));
                else
                    ShowReport(report, () => new AnimalRegistryInCodes(model.Period).GetTableCodes(items, false), model.CriterionDescription);
            }
        }

        /// <summary>
        /// Lists animals without a castration date. The rows can be narrowed by kind, commune,
        /// output type and output period.
        /// </summary>
        private void AnimalNoCastrations(Report report, bool export)
        {
            var model = new OthersStatisticsFilterModel(report, new List<CriterionViewModel>
            {
                new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                new DictionaryCriterionViewModel("Gmina:", "IdCommune", Global.Communes.ToDictionary(k => k.Id, v => v.ShortName).WithEmpty()),
                new DictionaryCriterionViewModel("Typ wydania:", "IdOutputType", Global.OutputTypes.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                new PeriodCriterionViewModel("Okres wydania:", "OutputDate")
            });
            if (model.Show())
            {
                var criterions = model.BuildCriterions();
                // IsNull on Castration is appended to the dialog's criteria, so only rows with no
                // castration date are returned.
                criterions.Add(Expression.IsNull("Castration"));
                // An empty order list is passed, so this query sets no sort.
                var items = GetItems<AnimalInView>(criterions, new List<Order>());
                if (export)
                    ShowExport(report, items.Select(x => string.Format(";{0};{1};{2};{3};{4};{5:d}", x.Name, x.ChipNo, x.SexDesc, x.Race, Animal.GetAgeInfo(x.DateOfBirth), x.Castration)));
                else
                    ShowReport(report, () => new AnimalRegistryInCodes(model.Period).GetTableCodes(items, false), model.CriterionDescription);
            }
        }

        /// <summary>
        /// Inspection report. The filter covers a period on Date, kind, commune and inspection
        /// type.
        /// </summary>
        private void AnimalInspections(Report report, bool export)
        {
            var model = new OthersStatisticsFilterModel(report, new List<CriterionViewModel>
            {
                new PeriodCriterionViewModel("Okres:", "Date"),
                new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                new DictionaryCriterionViewModel("Gmina:", "IdCommune", Global.Communes.ToDictionary(k => k.Id, v => v.ShortName).WithEmpty()),
                new DictionaryCriterionViewModel("Rodzaj kontroli:", "InspectionType", Global.InspectionTypes.WithEmpty())
            });
            if (model.Show())
            {
                var items = GetItems<InspectionView>(model.BuildCriterions(), new List<Order> { Order.Asc("Date") });
                if (export)
                    ShowExport(report, items.Select(x => string.Format("{0:d};{1};{2};{3};{4}", x.Date, x.AnimalName, Global.InspectionResults.Where(r => r.Key == x.Result).Select(r => r.Value).FirstOrDefault(), x.CustomerName, x.CustomerAddress)));
                else
                    ShowReport(report, () => new InspectionViewCodes().GetTableCodes(items, true), model.CriterionDescription);
            }
        }

        /// <summary>
        /// Walk report. The filter covers a period on Date, kind and walk type.
        /// </summary>
        private void AnimalWalks(Report report, bool export)
        {
            var model = new OthersStatisticsFilterModel(report, new List<CriterionViewModel>
            {
                new PeriodCriterionViewModel("Okres:", "Date"),
                new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                new DictionaryCriterionViewModel("Typ wyprowadzenia:", "Type", Global.WalksTypes.WithEmpty())
            });
            if (model.Show())
            {
                var items = GetItems<WalksView>(model.BuildCriterions(), new List<Order> { Order.Asc("Date") });
                if (export)
                    ShowExport(report, items.Select(x => string.Format("{0:d};{1};{2};{3};{4};{5};{6}", x.Date, x.AnimalName, x.ChipNo, x.Kind, Global.WalksTypes[x.Type], x.UserName, x.Remarks)));
                else
                    ShowReport(report, () => new WalksViewCodes().GetTableCodes(items, false), model.CriterionDescription);
            }
        }

        /// <summary>
        /// Builds one animal card per intake row and merges them into a single document. Export is
        /// refused before the filter dialog opens, so the user sees the message without setting any
        /// criteria.
        /// </summary>
        private void AnimalInputsAnimalCards(Report report, bool export)
        {
            if (export)
            {
                MessageBox.ShowMessage("Ten raport nie posiada opcji eksportu!", false);
                return;
            }

            var model = new OthersStatisticsFilterModel(report,
                new List<CriterionViewModel>
                {
                    new PeriodCriterionViewModel("Okres:", "InputDate"),
                    new DictionaryCriterionViewModel("Gatunek:", "IdKind", Global.Kinds.ToDictionary(k => k.Id, v => v.Description).WithEmpty()),
                    new DictionaryCriterionViewModel("Gmina:", "IdCommune", Global.Communes.ToDictionary(k => k.Id, v => v.ShortName).WithEmpty()),
                    new DictionaryCriterionViewModel("Typ przyjęcia:", "IdInputType", Global.InputTypes.ToDictionary(k => k.Id, v => v.Description).WithEmpty())
                });
            // The whole loop runs inside StartWithWaitCursor, because it makes several service
            // calls per animal.
            if (model.Show())
                ActionExtensions.StartWithWaitCursor(() =>
                {
                    var items = GetItems<AnimalInView>(model.BuildCriterions(), new List<Order> { Order.Asc("InputDate") });
                    var cards = new List<DocData>();
                    foreach (var item in items)
                    {
                        var animal = _eventsService.GetAnimalData(item.Id);
                        // Rows whose animal data comes back null are skipped, so the merged
                        // document can have fewer cards than there are rows.
                        if (animal == null) continue;
                        // Each picture is fetched only when its id has a value; otherwise null is
                        // passed to AnimalCard.
                        var picture = animal.IdPicture != null ? _eventsService.GetAnimalPicture(animal.IdPicture.Value) : null;
                        var picture2 = animal.IdPicture2 != null ? _eventsService.GetAnimalPicture(animal.IdPicture2.Value) : null;

                        var card = new AnimalCard(animal, picture, picture2);
                        // Each card document is assembled from animal, intake and output field
                        // codes plus a table of all the animal's events. It is rendered with the
                        // report's template, and GetData returns the result as bytes.
                        var bytes = new ReportViewer()
                            .AddPlainCodes(new AnimalCodes().GetItemCodes(card), null)
                            .AddPlainCodes(new InputCodes().GetItemCodes(card.Input), null)
                            .AddPlainCodes(new OutputCodes().GetItemCodes(card.Output), null)
                            .AddTableCodes(new EventCodes(EventCodes.ALL_EVENTS).GetTableCodes(card.Animal.Events, false))
                            .Generate("Karta zwierzęcia")
                            .GetData(report.Template);
                        // PageBreak is set on every card, so each animal starts on its own page in
                        // the merged file.
                        cards.Add(new DocData { Bytes = bytes, PageBreak = true });
                    }

                    // The merged file is named after the template and written to the temporary
                    // folder, so a later run of the same report writes to the same path.
                    var file = Path.Combine(Folders.TemporaryPath, report.Template + ".docx");
                    ReportGenerator.MergeDocuments(cards, file);
                    new ReportViewer().Show(file, false, true);
                });
        }

        /// <summary>
        /// Creates a separate loader for each call, so the filter and sort set here never touch the
        /// list's own loader. The filter is applied before the sort, and GetDataItems then returns
        /// the full result as a list. Callers may add criteria to the list before passing it in.
        /// </summary>
        private IList<T> GetItems<T>(IList<ICriterion> criterions, IList<Order> orders) where T : class
        {
            var loader = _eventsService.GetDataLoader(typeof (T));
            loader.SetFilter(criterions);
            loader.SetSort(orders);
            return loader.GetDataItems<T>();
        }

        /// <summary>
        /// The DataTable delegate is invoked inside DoPrintout's callback, so the table is built
        /// only when the printout runs. The criterion description is passed along with the table
        /// codes.
        /// </summary>
        private void ShowReport(Report report, Func<DataTable> codes, string criterionDesc)
        {
            ReportViewer.DoPrintout(viewer => viewer.AddTableCodes(codes(), criterionDesc).Generate(report.Template));
        }

        /// <summary>
        /// Each string in content is written as one line of a UTF-8 file. DoExport supplies the
        /// target path, with .csv as the extension; the xslt argument is not used. Because content
        /// is a lazy Select, the formatting runs while the file is being written.
        /// </summary>
        private void ShowExport(Report report, IEnumerable<string> content)
        {
            DoExport(report.Template, ".csv", (file, xslt) => File.WriteAllLines(file, content, Encoding.UTF8), true);
        }

        #endregion
    }
}
