/*
 * Reads and writes a shelter program's configuration through NHibernate: program settings,
 * schemes, boxes, vaccines, communes and a set of per-company dictionaries, plus checks on whether
 * a dictionary entry is still referenced. Settings are built from stored rows, with a company's
 * rows laid over the global rows kept under company 0. Most dictionaries go through the shared
 * DictionaryService field. Boxes, vaccines and communes are synchronised here with one pattern:
 * load the stored rows, delete those missing from the incoming list, update changed ones, save
 * those with Id 0, and write one EventsLog entry in the same transaction. Each body that opens a
 * session here runs inside the inherited HandleException with a Polish error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Shelter.Services.Model;
using NHibernate;
using NHibernate.Criterion;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services;

namespace Ellenia.Shelter.Services
{
    /// <summary>
    /// Extends CoreConfigurationService, from which it uses SessionFactory, HandleException and the
    /// generic GetSchemes, and implements IConfigurationService for shelter data.
    /// </summary>
    public class ConfigurationService : CoreConfigurationService, IConfigurationService
    {
        #region Private members

        /// <summary>
        /// One helper instance serves the generic dictionaries: reads, bulk updates, single
        /// additions and the still-in-use checks all go through it.
        /// </summary>
        private DictionaryService _dictionaryService;

        #endregion

        #region Constructors

        public ConfigurationService()
            : base()
        {
            // Created after the base constructor has run, so every public method can use it;
            // nothing else in the class assigns it.
            _dictionaryService = new DictionaryService();
        }

        #endregion

        #region IConfigurationService Members

        /// <summary>
        /// Builds one Settings object for a company from the Setting rows of that company and of
        /// the global scope. A property whose identifier has no stored row keeps what the Settings
        /// constructor gave it, and a row whose identifier is not listed in the switch is skipped.
        /// </summary>
        public Settings GetSettings(int companyId)
        {
            // The body and a Polish error message go to the inherited HandleException; the session
            // is opened and closed inside that body, once per call.
            return HandleException(() =>
            {
                using (ISession session = SessionFactory.OpenSession())
                {
                    ICriteria c = session.CreateCriteria(typeof(Setting));
                    // Company 0 holds the global rows; if companyId is itself 0 the list becomes
                    // {0, 0} and only global rows come back.
                    c.Add(Restrictions.In("IdCompany", new int[] { 0, companyId }));
                    c.AddOrder(Order.Asc("IdCompany")); // dzięki temu ustawienia firmowe nadpiszą globalne jeżeli będą miały taki sam identyfikator

                    var all = c.List<Setting>(); // wszystkie ustawienia programu i firmy, jedno zapytanie
                    var settings = new Settings();
                    // Rows are applied in query order, so the last row for an identifier decides
                    // the value: a global row 204 with BoolValue false followed by a company row
                    // 204 with true leaves AutoPrinting true.
                    foreach (var setting in all)
                    {
                        // Each case copies one row into one property, reading BoolValue, IntValue
                        // or Value to suit the property's type.
                        switch (setting.Id)
                        {
                            #region sekcja ogólne

                            case Settings.Identifiers.DeleteWalksAfterIssue:
                                settings.DeleteWalksAfterIssue = setting.BoolValue;
                                break;
                            case Settings.Identifiers.DeletePicturesAfterIssue:
                                settings.DeletePicturesAfterIssue = setting.BoolValue;
                                break;                            
                            case Settings.Identifiers.ShowAnimalCardAfterInsert:
                                settings.ShowAnimalCardAfterInsert = setting.BoolValue;
                                break;
                            case Settings.Identifiers.ChipNumberIsMadatory:
                                settings.ChipNumberIsMadatory = setting.BoolValue;
                                break;
                            case Settings.Identifiers.RoundingMethod:
                                settings.RoundingMethod = setting.IntValue;
                                break;
                            case Settings.Identifiers.BalanceWarning:
                                // An enum cast from IntValue accepts any integer, so a stored
                                // number outside the enum's members reaches Settings unchanged
                                // instead of failing here.
                                settings.BalanceWarning = (BalanceWarning)setting.IntValue;
                                break;
                            case Settings.Identifiers.CanAddSecondCustomer:
                                settings.CanAddSecondCustomer = setting.BoolValue;
                                break;

                            #endregion

                            #region Sekcja interfejs użytkownika

                            // From here most cases use bare numbers rather than
                            // Settings.Identifiers constants; both kinds are compared with
                            // setting.Id in the same way.
                            case 201:
                                settings.AutoBackups = setting.BoolValue;
                                break;
                            case 202:
                                settings.GetUpdates = setting.BoolValue;
                                break;
                            case 203:
                                settings.ColorScheme = setting.Value;
                                break;
                            case 204:
                                settings.AutoPrinting = setting.BoolValue;
                                break;
                            case 205:
                                settings.LastLoggedUser = setting.Value;
                                break;
                            case 207:
                                settings.RememberLastLoggedUser = setting.BoolValue;
                                break;
                            case 217:
                                settings.AutoLoggoutTime = setting.IntValue;
                                break;
                            case 206:
                                settings.QuestionBeforeExit = setting.BoolValue;
                                break;
                            case 208:
                                settings.RegistryShowDetails = (RegistryShowDetails)setting.IntValue;
                                break;
                            case 209:
                                settings.LastViewedChangelog = setting.Value;
                                break;

                            #endregion

                            #region Sekcja Pliki

                            case 17:
                                // Null or empty text gives null rather than an empty array;
                                // otherwise the text is split on '|' with empty pieces kept, so
                                // "a||b" yields three entries, the middle one empty.
                                settings.CustomizedDescriptions = string.IsNullOrEmpty(setting.Value) ? null : setting.Value.Split('|');
                                break;
                            case 212:
                                settings.EditorProgram = setting.Value;
                                break;
                            case 213:
                                settings.EditorProgramArgs = setting.Value;
                                break;

                            #endregion

                            #region Sekcja Rejestr zwierząt

                            case 23:
                                settings.AddressPrefix = setting.Value;
                                break;
                            case 24:
                                settings.HideSourceOfIncome = setting.BoolValue;
                                break;

                            #endregion

                            #region Sekcja Zadania

                            case Settings.Identifiers.ScheduleMandatoryVaccinations:
                                settings.ScheduleMandatoryVaccinations = (ScheduleDays)setting.IntValue;
                                break;
                            case Settings.Identifiers.ScheduleAdoptionControls:
                                settings.ScheduleAdoptionControls = (ScheduleDays)setting.IntValue;
                                break;

                            #endregion

                            #region Sekcja "Drukarka fiskalna"

                            case 301:
                                settings.FiscalPrinter = setting.BoolValue;
                                break;
                            case 316:
                                settings.FiscalPrinterCommType = (FiscalPrinterCommType)setting.IntValue;
                                break;
                            case 317:
                                settings.FiscalPrinterTcpHost = setting.Value;
                                break;
                            case 318:
                                settings.FiscalPrinterTcpPort = setting.IntValue;
                                break;      
                            case 302:
                                settings.FiscalPrinterCOM = setting.IntValue;
                                // This case fills two properties from one row: the integer from
                                // IntValue and the text returned by the row's ToString.
                                settings.FiscalPrinterCOMName = setting.ToString();
                                break;
                            case 303:
                                settings.FiscalPrinterBaudRate = setting.IntValue;
                                break;
                            case 308:
                                settings.FiscalPrinterDataBits = setting.IntValue;
                                break;
                            case 309:
                                // StopBits, Parity and Handshake are System.IO.Ports enums, so the
                                // stored integers are taken directly as their underlying values.
                                settings.FiscalPrinterStopBits = (System.IO.Ports.StopBits)setting.IntValue;
                                break;
                            case 310:
                                settings.FiscalPrinterParity = (System.IO.Ports.Parity)setting.IntValue;
                                break;
                            case 311:
                                settings.FiscalPrinterHandshake = (System.IO.Ports.Handshake)setting.IntValue;
                                break;
                            case 304:
                                settings.FiscalPrinterProtocol = (FiscalPrinterProtocol)setting.IntValue;
                                break;
                            case 305:
                                // The symbol text comes from the row's ToString result, not from
                                // Value.
                                settings.FiscalPrinterTechnicalZeroSymbol = setting.ToString();
                                break;
                            case Settings.Identifiers.FiscalPrinterDocType:
                                settings.FiscalPrinterDocType = (FiscalPrinterDocType)setting.IntValue;
                                break;
                            case Settings.Identifiers.FiscalPrinterOperationType:
                                settings.FiscalPrinterOperationType = (FiscalPrinterOperationType)setting.IntValue;
                                break;
                            case 313:
                                settings.FiscalPrinterLoginPrint = setting.BoolValue;
                                break;
                            case 315:
                                settings.FiscalPrinterNipForReceiver = setting.BoolValue;
                                break;

                            #endregion

                            case Settings.Identifiers.BarCodeForContracts:
                                settings.BarCodeForContracts = setting.BoolValue;
                                break;
                            case Settings.Identifiers.BarCodeForThings:
                                settings.BarCodeForThings = setting.BoolValue;
                                break;
                            case 403:
                                settings.BarCodeCOM = setting.IntValue;
                                settings.BarCodeCOMName = setting.ToString();
                                break;
                            case 215:
                                settings.CharacterCasing = (CharacterCasing)setting.IntValue;
                                break;  
                            case 220:
                                settings.MinTabMode = setting.BoolValue;
                                break;
                            case 222:
                                settings.HeadersDuringExports = setting.BoolValue;
                                break;
                            case 218:
                                settings.ScannerDpi = setting.IntValue;
                                break;
                            case 219:
                                settings.ScannerQuality = setting.IntValue;
                                break;

                            #region Podpis

                            case 420:
                                settings.SignaturePad = setting.BoolValue;
                                break;    
                            case 421:
                                settings.SignaturePadType = setting.IntValue;
                                break;
                            case 422:
                                settings.SignaturePadPen = setting.IntValue;
                                break;

                            #endregion

                            #region Wiadomości SMS

                            case 410:
                                settings.SmsEnabled = setting.BoolValue;
                                break;
                            case 411:
                                settings.SmsGateway = setting.IntValue;
                                break;
                            case 412:
                                settings.SmsParameter1 = setting.Value;
                                break;
                            case 413:
                                settings.SmsParameter2 = setting.Value;
                                break;

                            #endregion
                        }
                    }

                    // Settings holds only values copied out of the rows, so it stays usable after
                    // the using block disposes the session.
                    return settings;
                }
            }, "Błąd podczas odczytu ustawień programu!");
        }

        /// <summary>
        /// Scheme lists come from the inherited generic GetSchemes; these wrappers only fix the
        /// type argument.
        /// </summary>
        public IList<InputScheme> GetInputSchemes(int idCompany)
        {
            return GetSchemes<InputScheme>(idCompany);
        }

        public IList<OutputScheme> GetOutputSchemes(int idCompany)
        {
            return GetSchemes<OutputScheme>(idCompany);
        }

        public IList<CureScheme> GetCureSchemes(int idCompany)
        {
            return GetSchemes<CureScheme>(idCompany);
        }

        public IList<VaccinationScheme> GetVaccinationSchemes(int idCompany)
        {
            return GetSchemes<VaccinationScheme>(idCompany);
        }

        public IList<VaccinationScheme> GetVaccinationRequiredSchemes(int idCompany, int kind)
        {
            // Filters in memory after loading every vaccination scheme of the company: a scheme
            // stays when it is required and its Kind is 0 or equals the given kind. For kind 2,
            // required schemes with Kind 0 or 2 stay, Kind 5 is dropped, and any scheme with
            // IsRequired false is dropped.
            return GetSchemes<VaccinationScheme>(idCompany).Where(x => (x.IsRequired && (x.Kind == 0 || x.Kind == kind))).ToList();
        }

        public IList<InspectionScheme> GetInspectionSchemes(int idCompany)
        {
            return GetSchemes<InspectionScheme>(idCompany);
        }

        public IList<NotificationScheme> GetNotificationSchemes(int idCompany)
        {
            return GetSchemes<NotificationScheme>(idCompany);
        }

        /// <summary>
        /// Lists only the company's boxes, sorted by Sector and then by Number within each sector.
        /// </summary>
        public IList<Box> GetBoxes(int idCompany)
        {
            return HandleException(() =>
            {
                using (ISession session = SessionFactory.OpenSession())
                {
                    ICriteria c = session.CreateCriteria<Box>();
                    c.Add(Restrictions.Eq("IdCompany", idCompany));
                    c.AddOrder(Order.Asc("Sector"));
                    c.AddOrder(Order.Asc("Number"));
                    // List runs the query while the session is still open, before the using block
                    // disposes it.
                    return c.List<Box>();
                }
            }, "Błąd podczas odczytu danych");
        }

        /// <summary>
        /// Colours and the other plain dictionaries are read through DictionaryService, with the
        /// company id passed on.
        /// </summary>
        public IList<Colour> GetColours(int idCompany)
        {
            return _dictionaryService.GetDictionary<Colour>(idCompany);
        }

        public IList<Condition> GetConditions(int idCompany)
        {
            return _dictionaryService.GetDictionary<Condition>(idCompany);
        }

        public IList<Parameter> GetParameters(int idCompany)
        {
            return _dictionaryService.GetDictionary<Parameter>(idCompany);
        }

        public IList<Preference> GetPreferences(int idCompany)
        {
            return _dictionaryService.GetDictionary<Preference>(idCompany);
        }

        public IList<Region> GetRegions(int idCompany)
        {
            return _dictionaryService.GetDictionary<Region>(idCompany);
        }

        public IList<Size> GetSizes(int idCompany)
        {
            return _dictionaryService.GetDictionary<Size>(idCompany);
        }

        public IList<Vaccine> GetVaccines(int idCompany)
        {
            return HandleException(() =>
            {
                using (ISession session = SessionFactory.OpenSession())
                {
                    // Vaccines are read with no company restriction and no ordering, so idCompany
                    // does not change the result.
                    return session.CreateCriteria<Vaccine>().List<Vaccine>();
                }
            }, "Błąd podczas odczytu danych");
        }

        public IList<Kind> GetKinds(int idCompany)
        {
            return _dictionaryService.GetDictionary<Kind>(idCompany);
        }

        public IList<Commune> GetCommunes(int idCompany)
        {
            return HandleException(() =>
            {
                using (ISession session = SessionFactory.OpenSession())
                {
                    // Communes are read for all companies alike, sorted by ShortName.
                    ICriteria c = session.CreateCriteria<Commune>();
                    c.AddOrder(Order.Asc("ShortName"));
                    return c.List<Commune>();
                }
            }, "Błąd podczas odczytu danych");
        }

        public IList<CleaningProduct> GetCleaningProducts(int idCompany)
        {
            return _dictionaryService.GetDictionary<CleaningProduct>(idCompany);
        }

        public IList<InputType> GetInputTypes(int idCompany)
        {
            return _dictionaryService.GetDictionary<InputType>(idCompany);
        }

        public IList<OutputType> GetOutputTypes(int idCompany)
        {
            return _dictionaryService.GetDictionary<OutputType>(idCompany);
        }
       
        /// <summary>
        /// Makes the company's stored boxes match items in one transaction: stored boxes absent
        /// from items are deleted, boxes whose Description, Number or Sector differ are
        /// overwritten, and items with Id 0 are inserted. Items with a non-zero Id that matches no
        /// stored box of this company are ignored.
        /// </summary>
        public void UpdateBoxes(int companyId, string user, IList<Box> items)
        {
            HandleException(() =>
            {
                using (ISession session = SessionFactory.OpenSession())
                {
                    // Loaded before the transaction starts; the IdCompany filter keeps other
                    // companies' boxes out of the delete pass.
                    var all = session.CreateCriteria<Box>().Add(Restrictions.Eq("IdCompany", companyId)).List<Box>();
                    // Collects the entries that were deleted, edited and added, for the single
                    // event log row written at the end.
                    var changelog = new ChangeLog("Modyfikacja słownika boksów");

                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        foreach (var item in all)
                        {
                            // Stored rows with Id 0 are skipped, so only persisted boxes can be
                            // deleted or edited.
                            if (item.Id != 0)
                            {
                                // Matches by Id only; if items holds the same Id twice, the first
                                // occurrence wins.
                                var itemToUpdate = items.FirstOrDefault(x => x.Id == item.Id);
                                if (itemToUpdate == null)
                                {
                                    changelog.Deleted.Add(item.ToString());
                                    session.Delete(item);
                                }
                                else if (item.Description != itemToUpdate.Description
                                    || item.Number != itemToUpdate.Number
                                    || item.Sector != itemToUpdate.Sector)
                                {
                                    // The entry is logged from the stored object before its fields
                                    // are overwritten.
                                    changelog.Edited.Add(item.ToString());
                                    item.Description = itemToUpdate.Description;
                                    item.Number = itemToUpdate.Number;
                                    item.Sector = itemToUpdate.Sector;
                                    session.Update(item);
                                }
                            }
                        }

                        // New boxes are recognised only by Id 0 and saved as given, so their
                        // IdCompany is whatever the caller set.
                        foreach (var item in items.Where(x => x.Id == 0).ToList())
                        {
                            changelog.New.Add(item.ToString());
                            session.Save(item);
                        }

                        // The event log row is written even when nothing changed, and it shares
                        // the transaction, so it commits or is lost together with the box changes.
                        session.Save(new EventsLog(companyId, user, changelog.ToString()));

                        // Nothing is committed before this point; if an exception is thrown
                        // earlier, disposing the uncommitted transaction rolls it back.
                        transaction.Commit();
                    }
                }
            }, "Błąd podczas zapisu danych!");
        }

        /// <summary>
        /// Generic dictionaries are updated by DictionaryService, given the company, the user, a
        /// Polish title naming the change, and the incoming list.
        /// </summary>
        public void UpdateParameters(int companyId, string user, IList<Parameter> items)
        {
            _dictionaryService.UpdateDictionary<Parameter>(companyId, user, "Modyfikacja słownika parametrów dodatkowych", items);
        }

        public void UpdateColours(int companyId, string user, IList<Colour> items)
        {
            _dictionaryService.UpdateDictionary<Colour>(companyId, user, "Modyfikacja słownika umaszczenia", items);
        }

        public void UpdateConditions(int companyId, string user, IList<Condition> items)
        {
            _dictionaryService.UpdateDictionary<Condition>(companyId, user, "Modyfikacja słownika kondycji zwierząt", items);
        }

        public void UpdatePreferences(int companyId, string user, IList<Preference> items)
        {
            _dictionaryService.UpdateDictionary<Preference>(companyId, user, "Modyfikacja słownika preferencji adopcji", items);
        }

        public void UpdateRegions(int companyId, string user, IList<Region> items)
        {
            _dictionaryService.UpdateDictionary<Region>(companyId, user, "Modyfikacja słownika regionów", items);
        }

        /// <summary>
        /// Adds one region through DictionaryService and returns the integer that call gives back.
        /// </summary>
        public int AddRegion(int companyId, string user, Region region)
        {
            return _dictionaryService.AddDictionaryItem<Region>(companyId, user, "Modyfikacja słownika regionów", region);
        }   

        public void UpdateSizes(int companyId, string user, IList<Size> items)
        {
            _dictionaryService.UpdateDictionary<Size>(companyId, user, "Modyfikacja słownika rozmiarów", items);
        }

        /// <summary>
        /// Same synchronisation as UpdateBoxes, but over every stored vaccine with no company
        /// filter, comparing Symbol, Description and Validity; the event log row still carries
        /// companyId.
        /// </summary>
        public void UpdateVaccines(int companyId, string user, IList<Vaccine> items)
        {
            HandleException(() =>
            {
                using (ISession session = SessionFactory.OpenSession())
                {
                    var all = session.CreateCriteria<Vaccine>().List<Vaccine>();
                    var changelog = new ChangeLog("Modyfikacja słownika szczepionek");

                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        foreach (var item in all)
                        {
                            if (item.Id != 0)
                            {
                                var itemToUpdate = items.FirstOrDefault(x => x.Id == item.Id);
                                if (itemToUpdate == null)
                                {
                                    changelog.Deleted.Add(item.ToString());
                                    session.Delete(item);
                                }
                                else if (item.Symbol != itemToUpdate.Symbol
                                    || item.Description != itemToUpdate.Description
                                    || item.Validity != itemToUpdate.Validity)
                                {
                                    // Logged before Symbol, Description and Validity are copied
                                    // from the incoming vaccine.
                                    changelog.Edited.Add(item.ToString());
                                    item.Symbol = itemToUpdate.Symbol;
                                    item.Description = itemToUpdate.Description;
                                    item.Validity = itemToUpdate.Validity;
                                    session.Update(item);
                                }
                            }
                        }

                        foreach (var item in items.Where(x => x.Id == 0).ToList())
                        {
                            changelog.New.Add(item.ToString());
                            session.Save(item);
                        }

                        session.Save(new EventsLog(companyId, user, changelog.ToString()));

                        transaction.Commit();
                    }
                }
            }, "Błąd podczas zapisu danych!");
        }

        /// <summary>
        /// Saves or updates a single kind and logs its Description without an explicit transaction.
        /// Flush pushes both writes before the session is disposed, since no commit does it here.
        /// </summary>
        public void UpdateKind(int companyId, string user, Kind item)
        {
            HandleException(() =>
            {
                using (ISession session = SessionFactory.OpenSession())
                {
                    session.SaveOrUpdate(item);
                    session.Save(new EventsLog(companyId, user, "Modyfikacja słownika ras dla gatunku: " + item.Description));
                    session.Flush();
                }
            }, "Błąd podczas zapisu danych!");
        }

        public void UpdateKinds(int companyId, string user, IList<Kind> items)
        {
            _dictionaryService.UpdateDictionary<Kind>(companyId, user, "Modyfikacja słownika gatunków", items);
        }

        /// <summary>
        /// Synchronises all stored communes with items in one transaction, like UpdateBoxes,
        /// comparing ShortName, ContractDate and IdCustomer; the change log records ShortName
        /// rather than ToString.
        /// </summary>
        public void UpdateCommunes(int companyId, string user, IList<Commune> items)
        {
            HandleException(() =>
            {
                using (ISession session = SessionFactory.OpenSession())
                {
                    var all = session.CreateCriteria<Commune>().List<Commune>();
                    var changelog = new ChangeLog("Modyfikacja słownika gmin");

                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        foreach (var item in all)
                        {
                            if (item.Id != 0)
                            {
                                var itemToUpdate = items.FirstOrDefault(x => x.Id == item.Id);
                                if (itemToUpdate == null)
                                {
                                    changelog.Deleted.Add(item.ShortName);
                                    session.Delete(item);
                                }
                                else if (item.ShortName != itemToUpdate.ShortName
                                    || item.ContractDate != itemToUpdate.ContractDate
                                    || item.IdCustomer != itemToUpdate.IdCustomer)
                                {
                                    // Logged with the stored ShortName, so a renamed commune
                                    // appears in the log under its old name.
                                    changelog.Edited.Add(item.ShortName);
                                    item.ShortName = itemToUpdate.ShortName;
                                    item.ContractDate = itemToUpdate.ContractDate;
                                    item.IdCustomer = itemToUpdate.IdCustomer;
                                    session.Update(item);
                                }
                            }
                        }

                        foreach (var item in items.Where(x => x.Id == 0).ToList())
                        {
                            changelog.New.Add(item.ShortName);
                            session.Save(item);
                        }

                        session.Save(new EventsLog(companyId, user, changelog.ToString()));

                        transaction.Commit();
                    }
                }
            }, "Błąd podczas zapisu danych!");
        }

        /// <summary>
        /// Inserts one commune and its event log row in one transaction and returns the commune's
        /// Id.
        /// </summary>
        public int AddCommune(int companyId, string user, Commune commune)
        {
            return HandleException(() =>
            {
                using (ISession session = SessionFactory.OpenSession())
                {
                    using (ITransaction transaction = session.BeginTransaction())
                    {
                        var changelog = new ChangeLog("Modyfikacja słownika gmin");
                        changelog.New.Add(commune.ShortName);

                        session.Save(commune);
                        // Shares the transaction with the commune insert, so the two commit
                        // together.
                        session.Save(new EventsLog(companyId, user, changelog.ToString()));

                        transaction.Commit();

                        // Read after Save and Commit, so it holds the identifier NHibernate
                        // assigned during Save.
                        return commune.Id;
                    }
                }
            }, "Błąd podczas zapisu danych!");
        }

        public void UpdateCleaningProducts(int companyId, string user, IList<CleaningProduct> items)
        {
            _dictionaryService.UpdateDictionary<CleaningProduct>(companyId, user, "Modyfikacja słownika środków czystości", items);
        }

        /// <summary>
        /// Updates input types through DictionaryService with a custom comparison, so a change to
        /// any of three fields counts as an edit.
        /// </summary>
        public void UpdateInputTypes(int companyId, string user, IList<InputType> items)
        {
            // Compare-and-copy step handed to DictionaryService: when Description, Sequence or
            // HasCustomer differ it copies all three from y onto x and returns true; otherwise x
            // is left as it is and the result is false.
            Func<InputType, InputType, bool> UpdateIfNeeded = (x, y) =>
                {
                    if (x.Description != y.Description
                        || x.Sequence != y.Sequence
                        || x.HasCustomer != y.HasCustomer)
                    {
                        x.Description = y.Description;
                        x.Sequence = y.Sequence;
                        x.HasCustomer = y.HasCustomer;
                        return true;
                    }

                    return false;
                };

            _dictionaryService.UpdateDictionary<InputType>(companyId, user, "Modyfikacja słownika typów przyjęć", items, UpdateIfNeeded);
        }

        /// <summary>
        /// Same as UpdateInputTypes, for output types, with the same three-field comparison.
        /// </summary>
        public void UpdateOutputTypes(int companyId, string user, IList<OutputType> items)
        {
            Func<OutputType, OutputType, bool> UpdateIfNeeded = (x, y) =>
            {
                if (x.Description != y.Description
                    || x.Sequence != y.Sequence
                    || x.HasCustomer != y.HasCustomer)
                {
                    x.Description = y.Description;
                    x.Sequence = y.Sequence;
                    x.HasCustomer = y.HasCustomer;
                    return true;
                }

                return false;
            };

            _dictionaryService.UpdateDictionary<OutputType>(companyId, user, "Modyfikacja słownika typów wydań", items, UpdateIfNeeded);
        }        

        #region Integralność bazy danych

        /// <summary>
        /// Each CanDelete check asks DictionaryService about the entity that holds the reference,
        /// passing a criterion on the referencing column; companyId is not passed on.
        /// </summary>
        public bool CanDeleteKind(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<Model.Animals.Animal>(Restrictions.Eq("IdKind", itemId));
        }

        public bool CanDeleteRace(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<Model.Animals.Animal>(Restrictions.Eq("IdRace", itemId));
        }

        public bool CanDeleteSize(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<Model.Animals.Animal>(Restrictions.Eq("IdSize", itemId));
        }

        public bool CanDeleteVaccine(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<Model.Events.Vaccination>(Restrictions.Eq("IdVaccine", itemId));
        }

        public bool CanDeleteColour(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<Model.Animals.Animal>(Restrictions.Eq("IdColour", itemId));
        }

        public bool CanDeleteCondition(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<Model.Animals.Animal>(Restrictions.Eq("IdCondition", itemId));
        }

        public bool CanDeleteParameter(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<Model.Animals.Animal>(Restrictions.Eq("IdParameter", itemId));
        }

        /// <summary>
        /// NHibernate replaces {alias} with the Animal table's SQL alias, and || is SQL string
        /// concatenation. For id 3 the pattern is "%;3;%", bound as a string parameter: a field
        /// "13;7" becomes ";13;7;" and does not match, while "7;3" becomes ";7;3;" and does.
        /// </summary>
        public bool CanDeletePreference(int companyId, int itemId)
        {
            // Preferences are kept in a text field as ids joined with semicolons ("3;7"); the field
            // is wrapped in semicolons too, so ";3;" finds id 3 wherever it stands.
            return _dictionaryService.CanDeleteDictionaryItem<Model.Animals.Animal>(Expression.Sql("(';' || {alias}.preferences || ';') like ?", String.Format("%;{0};%", itemId), NHibernateUtil.String));
        }

        public bool CanDeleteRegion(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<Model.Animals.Animal>(Restrictions.Eq("IdRegion", itemId));
        }

        /// <summary>
        /// Combined with &amp;&amp;, so a box counts as deletable only when all three checks return
        /// true. A box can be referenced by an animal, or as the new or previous box of a ChangeBox
        /// event, and the later queries are skipped once one returns false.
        /// </summary>
        public bool CanDeleteBox(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<Model.Animals.Animal>(Restrictions.Eq("IdBox", itemId))
                && _dictionaryService.CanDeleteDictionaryItem<Model.Events.ChangeBox>(Restrictions.Eq("Box.Id", itemId))
                && _dictionaryService.CanDeleteDictionaryItem<Model.Events.ChangeBox>(Restrictions.Eq("PrevBox.Id", itemId));
        }

        public bool CanDeleteCommune(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<Model.Animals.Animal>(Restrictions.Eq("IdCommune", itemId));
        }

        /// <summary>
        /// For id 2 the pattern is "%;2;%": a field "12;20" becomes ";12;20;" and does not match,
        /// while "5;2" becomes ";5;2;" and does.
        /// </summary>
        public bool CanDeleteCleaningProduct(int companyId, int itemId)
        {
            // Sanitizations keep their products as ids joined with semicolons, like the animals'
            // preferences.
            return _dictionaryService.CanDeleteDictionaryItem<Model.Sanitizations.Sanitization>(Expression.Sql("(';' || {alias}.cleaningproducts || ';') like ?", String.Format("%;{0};%", itemId), NHibernateUtil.String));
        }

        /// <summary>
        /// An input type is in use when an InputScheme points to it or an Input event carries its
        /// id; both checks must return true, and the second query runs only if the first does.
        /// </summary>
        public bool CanDeleteInputType(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<InputScheme>(Restrictions.Eq("InputType.Id", itemId))
                && _dictionaryService.CanDeleteDictionaryItem<Model.Events.Input>(Restrictions.Eq("IdInputType", itemId));
        }

        /// <summary>
        /// Same pair of checks as for input types, against OutputScheme and Output events.
        /// </summary>
        public bool CanDeleteOutputType(int companyId, int itemId)
        {
            return _dictionaryService.CanDeleteDictionaryItem<OutputScheme>(Restrictions.Eq("OutputType.Id", itemId))
                && _dictionaryService.CanDeleteDictionaryItem<Model.Events.Output>(Restrictions.Eq("IdOutputType", itemId));
        }

        #endregion

        #endregion
    }
}
