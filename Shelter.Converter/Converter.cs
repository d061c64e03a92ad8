/*
 * Migrates a shelter's legacy Jet database (.mdb) into the current services. Typed table adapters
 * and one raw OleDb reader pull the legacy rows. Reference data goes to the configuration and
 * customer services first: company, users, adoption preferences, boxes, communes, customers,
 * colours, kinds and input, output and vaccination schemes. Each import returns a map from legacy
 * keys to the new objects or ids. The animal loop then uses those maps to rebuild every
 * registration and notification as events saved through the events service. Start is the only
 * public method and fixes the order, because the connection string, company id and acting user
 * name must be set before any import runs, and the loop needs every map built before it.
 */
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Core.Services.Model.Customers;
using Ellenia.Shelter.Services;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Events;
using log4net;
using Microsoft.Win32;
using Shelter.Converter.DataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using static Shelter.Converter.DataSet;

namespace Shelter.Converter
{
    class Converter
    {
        /// <summary>
        /// Each service is created by its default constructor along with the converter, and the
        /// same instances serve every step of a run.
        /// </summary>
        private readonly IConfigurationService _configurationService = new ConfigurationService();
        private readonly ICustomerService _customerService = new CustomerService();
        private readonly IEventsService _eventsService = new EventsService();

        /// <summary>
        /// Set by Start before any import method runs. Every table adapter and the picture reader
        /// depend on it, so calling an import method earlier would use a null connection string.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Id of the target company. Every saved scheme, box, customer consent record and event is
        /// stamped with it, and most configuration calls are scoped by it.
        /// </summary>
        private int _idCompany;
        /// <summary>
        /// Name of the target company's first internal user. It is passed as the acting user to
        /// every configuration update and is written as the input user on customer consent records.
        /// </summary>
        private string _user;
        /// <summary>
        /// New id of the user stored under legacy key 0, which is the extra user added in
        /// ImportUsers. It is the fallback author whenever a legacy user reference is empty or
        /// cannot be resolved.
        /// </summary>
        private int _userId;
        /// <summary>
        /// Fallback intake scheme for registrations whose type2 has no matching scheme. It is only
        /// built and saved inside ImportInputSchemes, so it stays null until that method has run.
        /// </summary>
        private InputScheme _unknownInputScheme;
        /// <summary>
        /// Static, so every Converter instance shares the logger that was passed to the most recent
        /// Start.
        /// </summary>
        private static ILog _logger;
        /// <summary>
        /// Cutoff for old records: a registration is skipped only when both its intake and its
        /// release fall before this date. A null value turns the filter off.
        /// </summary>
        private DateTime? _minDate = new DateTime(2023, 1, 1);

        /// <summary>
        /// Runs the whole import. Each import must run after the ones whose results it needs: users
        /// provide _userId, the config row drives input scheme numbering, and every map must exist
        /// before the animal loop uses it.
        /// </summary>
        public void Start(ILog logger)
        {
            _logger = logger;

            // The connection string is read from the application configuration under this exact
            // entry name. The registry is only consulted when that entry is missing or empty.
            _connectionString = ConfigurationManager.ConnectionStrings["Shelter.Converter.Properties.Settings.constConnectionString"]?.ConnectionString;

            if (string.IsNullOrEmpty(_connectionString))
            {
                // The registry value is used as a folder, and the database file name is appended
                // to it with no separator. The stored path must therefore already end with a
                // backslash. A missing value interpolates as an empty string.
                var path = Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\Ellenia Software\Schronisko\Settings", "Database", null);

                _connectionString = $@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=""{path}const.mdb"";";
            }

            _logger.Info("ROZPOCZĘTO OPERACJĘ IMPORTU DANYCH");
            _logger.Info(_connectionString);
            _logger.Info("");

            // The first internal user found is taken as the acting user. The code needs the
            // company to have at least one internal user.
            var company = _configurationService.GetCompany(true);
            _idCompany = company.Id;
            _user = company.Users.FirstOrDefault(x => x.Internal).Name;

            // Reads the single legacy config row and copies its contact data onto the company. The
            // returned row's format, prefix and quarantine values are used later for numbering and
            // for input schemes.
            var config = ImportConfiguration();
            var users = ImportUsers();
            // Key 0 always exists in the users map, because ImportUsers adds the extra import user
            // under that key.
            _userId = users[0].Id;
            var preferences = ImportPreferences();
            var boxes = ImportBoxes();
            var communes = ImportCommunes();
            var customers = ImportCustomers();
            // Needs the config row to choose the numbering type, prefix and quarantine. As a side
            // effect it also creates _unknownInputScheme.
            var inputSchemes = ImportInputSchemes(config);
            var outputSchemes = ImportOutputSchemes();
            var vaccinationSchemes = ImportVaccinationScheme();
            // Cure, notification and inspection schemes are not imported. They are read from the
            // target configuration, so they must already exist there.
            var cureSchemes = GetCureSchemes();
            var notificationSchemes = GetNotificationSchemes();
            var inspectionSchemes = GetInspectionSchemes();

            using (AnimalTableAdapter atableAdapter = new AnimalTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                // The Animal table is loaded once and joined in memory with both the registration
                // rows and the notification rows.
                var animalDataTable = atableAdapter.GetData();
                
                var registrations = GetRegistrations(animalDataTable);
                var notifications = GetNotifications(animalDataTable);

                // Colours, sizes, regions, kinds and races are collected only from animals that
                // appear in at least one registration or notification. An animal listed several
                // times adds nothing new, because the importers remove duplicates.
                var animals = registrations.Select(x => x.Item2).Concat(notifications.Select(x => x.Item2)).ToList();
                var colours = ImportColours(animals);
                var sizes = ImportSizes(animals);
                var regions = ImportRegions(animals);
                var kinds = ImportKindsAndRaces(animals);
                // Maps legacy picture ids to the new picture ids. Pictures that failed to import
                // are simply absent.
                var pictures = ImportPictures();
                var adoptionPreferences = GetAdoptionPreferences();
                var history = GetBoxHistory();
                var vaccinations = GetVacinations();
                var cures = GetCures();

                _logger.Info("Rejestr zwierząt...");

                // Resolves a legacy user id to a new id. A negative id means "no user" and gives
                // null. A known id gives its mapped user, and any other id falls back to the
                // import user. Examples: a null id_user2 is passed as -1 and gives null. A null
                // id_user1 is passed as 0 and gives the import user. An unknown id 57 also gives
                // the import user.
                Func<int, int?> getUserId = id => id < 0 ? (int?)null : (users.ContainsKey(id) ? users[id].Id : users[0].Id);

                foreach (var reg in registrations)
                {
                    var item = new { registration = reg.Item1, animal = reg.Item2 };

                    // The record is dropped only when it started before the cutoff and was also
                    // released before it. Animals still in the shelter, or released after the
                    // cutoff, are always imported.
                    if (_minDate.HasValue && item.registration.date_in < _minDate.Value && !item.registration.Isdate_outNull() && item.registration.date_out < _minDate.Value)
                    {
                        _logger.Info($"Pominięto zwierzę wydane przed: {_minDate}");

                        continue;
                    }

                    // Kinds are matched on the exact raw text, because ImportKindsAndRaces grouped
                    // them on that same text.
                    var kind = kinds.FirstOrDefault(k => k.Description == item.animal.kind);
                    // Collects the animal's ticked preference names and joins them to the imported
                    // preference map by exact name, turning each into its new id. Names missing
                    // from the map drop out. The ids are then joined with semicolons. Example:
                    // ticked "A" and "B" with ids 4 and 7 give "4;7".
                    var prefs = String.Join(";",
                        adoptionPreferences.Where(p => p.Item1 == item.animal.ID_animal)
                            .Select(p => p.Item2)
                            .GroupJoin(preferences, o => o, i => i.Key, (o, i) => i.Select(p => p.Value)).SelectMany(p => p).ToList());

                    int? pictureId = null;
                    // A picture id is only set when the legacy picture was imported successfully.
                    if (!item.animal.Isid_pictureNull() && pictures.TryGetValue(item.animal.id_picture, out var pictureValue))
                    {
                        pictureId = pictureValue;
                    }

                    // Region, colour and size are looked up by lowercased text, matching the
                    // lowercased keys built by their importers. Commune text additionally has " -
                    // " collapsed to "-", as in ImportCommunes. Race is matched by exact text
                    // within the kind. The box is found by comparing Box.ToString() with the
                    // legacy box text, and falls back to the first imported box.
                    var animal = new Animal
                    {
                        Name = item.animal.IsnameNull() ? "-" : item.animal.name,
                        IdKind = kind.Id,
                        IdRace = item.animal.IsraceNull() || String.IsNullOrWhiteSpace(item.animal.race) ? (int?)null : kind.Races.FirstOrDefault(r => r.Description == item.animal.race)?.Id,
                        IdRegion = item.animal.IsregionNull() || String.IsNullOrWhiteSpace(item.animal.region) ? (int?)null : GetDictionaryItem(regions, item.animal.region?.ToLower()),
                        IdBox = boxes.Values.FirstOrDefault(x => x.ToString() == (item.registration.IsboxNull() ? "" : item.registration.box))?.Id ?? boxes.Values.FirstOrDefault().Id,
                        IdColour = item.animal.IscolourNull() || String.IsNullOrWhiteSpace(item.animal.colour) ? (int?)null : GetDictionaryItem(colours, item.animal.colour?.ToLower()),
                        IdCommune = item.animal.IscommuneNull() || String.IsNullOrWhiteSpace(item.animal.commune) ? (int?)null : GetDictionaryItem(communes, item.animal.commune?.Replace(" - ", "-").ToLower()),
                        IdPicture = pictureId,
                        IdSize = item.animal.IssizeNull() || String.IsNullOrWhiteSpace(item.animal.size) ? (int?)null : GetDictionaryItem(sizes, item.animal.size?.ToLower()),
                        Castration = item.registration.Iscastration_dateNull() ? (DateTime?)null : item.registration.castration_date,
                        ChipNo = item.animal.IschipNoNull() ? null : item.animal.chipNo,
                        DateOfBirth = item.animal.IsageNull() ? (DateTime?)null : item.animal.age,
                        Note = item.animal.IsnoteNull() ? null : item.animal.note,
                        Sex = (int)item.animal.sex,
                        Weight = item.animal.IsweightNull() ? (decimal?)null : (decimal)item.animal.weight,
                        Preferences = prefs,
                        Description = item.animal.IsdescNull() ? null : item.animal.desc
                    };

                    // Tracks the animal's current box while the box history is replayed, so each
                    // ChangeBox can record the box it left.
                    int prevBoxId = animal.IdBox;

                    // An absent or unknown person gives no customer. A warning is logged only for
                    // a nonzero id that cannot be found.
                    var customer = item.registration.Isid_person_inNull() || !customers.ContainsKey(item.registration.id_person_in) ? null : customers[item.registration.id_person_in];

                    if (!item.registration.Isid_person_inNull() && item.registration.id_person_in != 0 && customer == null)
                    { 
                        _logger.Info($"Nie znaleziono klienta o identyfikatorze: {item.registration.id_person_in}");
                    }

                    // Registration types missing from the scheme map fall back to the "unknown"
                    // intake scheme.
                    var inputScheme = _unknownInputScheme;

                    if (inputSchemes.ContainsKey(item.registration.type2))
                    {
                        inputScheme = inputSchemes[item.registration.type2];
                    }

                    var events = new List<Event>();

                    // The intake keeps the legacy animal number, split into prefix and number
                    // according to config.format. No new intake number is drawn from the events
                    // service.
                    NumberYear(config.format, item.registration.id_animal, out var numberPrefix, out var number);

                    var num = new Number(number, numberPrefix);

                    // A null first user falls back to the import user. A null second user is left
                    // empty.
                    var input = new Input
                    {
                        IdCompany = _idCompany,
                        Date = item.registration.date_in,
                        Number = num,
                        Schema = inputScheme,
                        Customer = customer,
                        Description = item.registration.Isnote_inNull() ? null : item.registration.note_in,
                        RegDescription = $"Przyj. zw. - {animal.ChipNo}",
                        Quarantine = item.registration.Isquarantine_dateNull() ? (DateTime?)null : item.registration.quarantine_date,
                        IdCommune = animal.IdCommune,
                        IdInputType = inputScheme.InputType.Id,
                        IdUser = getUserId(item.registration.Isid_user1_inNull() ? 0 : item.registration.id_user1_in) ?? _userId,
                        IdUser1 = getUserId(item.registration.Isid_user2_inNull() ? -1 : item.registration.id_user2_in),
                        Animal = animal
                    };

                    events.Add(input);

                    // Release, and any post-adoption inspection, are created only when the
                    // registration has a release date.
                    if (!item.registration.Isdate_outNull())
                    {
                        var outputCustomer = item.registration.Isid_person_outNull() || !customers.ContainsKey(item.registration.id_person_out) ? null : customers[item.registration.id_person_out];

                        if (!item.registration.Isid_person_outNull() && item.registration.id_person_out != 0 && outputCustomer == null)
                        {
                            _logger.Info($"Nie znaleziono klienta o identyfikatorze: {item.registration.id_person_out}");
                        }

                        // An unknown release type drops the whole registration. This includes the
                        // intake already built, because nothing is saved until the events loop
                        // further down.
                        if (!outputSchemes.ContainsKey(item.registration.type))
                        {
                            _logger.Info($"pominięto rekord {item.registration.id_animal}... brak typu wydania: {item.registration.type}");

                            continue;
                        }

                        var outputScheme = outputSchemes[item.registration.type];

                        var output = new Output
                        {
                            IdCompany = _idCompany,
                            Date = item.registration.date_out,
                            Schema = outputScheme,
                            Customer = outputCustomer,
                            Description = item.registration.Isnote_outNull() ? null : item.registration.note_out,
                            RegDescription = $"Wyd. zw. - {animal.ChipNo}",
                            IdOutputType = outputScheme.OutputType.Id,
                            IdUser = getUserId(item.registration.Isid_user1_outNull() ? 0 : item.registration.id_user1_out) ?? _userId,
                            IdUser1 = getUserId(item.registration.Isid_user2_outNull() ? -1 : item.registration.id_user2_out),
                            IdUser2 = getUserId(item.registration.Isid_user3_outNull() ? -1 : item.registration.id_user3_out),
                            InspectionType = item.registration.IsinspectionNull() ? 0 : item.registration.inspection,
                            InspectionDate = item.registration.Isinspection_dateNull() ? (DateTime?)null : item.registration.inspection_date,
                            AnimalAddress = item.registration.Isanimal_addressNull() ? null : item.registration.animal_address,
                            Animal = animal
                        };

                        events.Add(output);

                        // An inspection needs both a date and a result. It always uses the first
                        // inspection scheme in the target configuration.
                        if (!item.registration.Isinspection_dateNull() && !item.registration.Isinspection_resultNull())
                        {
                            var inspection = new Inspection
                            {
                                IdCompany = _idCompany,
                                Date = item.registration.inspection_date,
                                Schema = inspectionSchemes.FirstOrDefault(),
                                RegDescription = $"Kontr. poadop. - {animal.ChipNo}",
                                Result = (int)item.registration.inspection_result,
                                Animal = animal,
                                IdUser = getUserId(item.registration.Isid_user_inspectionNull() ? 0 : item.registration.id_user_inspection) ?? _userId
                            };

                            events.Add(inspection);
                        }
                    }

                    // Box moves are replayed in date order. A move to a box missing from the map
                    // is skipped, and prevBoxId then keeps pointing at the last known box.
                    foreach (var boxChange in history.Where(b => b.id_animal == item.animal.ID_animal).OrderBy(b => b.date).ToList())
                    {
                        if (boxes.ContainsKey(boxChange.id_box))
                        {
                            var newBox = boxes[boxChange.id_box];
                            var prevBox = boxes.Values.FirstOrDefault(x => x.Id == prevBoxId);

                            prevBoxId = newBox.Id;

                            events.Add(new ChangeBox
                            {
                                IdCompany = _idCompany,
                                Animal = animal,
                                Date = boxChange.date,
                                IdUser = getUserId(boxChange.Isid_userNull() ? 0 : boxChange.id_user) ?? _userId,
                                Description = boxChange.IsdescNull() ? null : boxChange.desc,
                                Box = newBox,
                                PrevBox = prevBox
                            });
                        }
                    }

                    // Each cure uses the first cure scheme and type 1. Its author is the user
                    // whose symbol equals the legacy vet text, with the import user as fallback.
                    var animalCures = cures.Where(x => x.id_animal == item.animal.ID_animal).Select(b => new Cure
                    {
                        IdCompany = _idCompany,
                        Animal = animal,
                        Date = b.date,
                        Schema = cureSchemes.Values.FirstOrDefault(),
                        IdUser = users.Values.FirstOrDefault(x => x.Symbol == b.vet)?.Id ?? _userId,
                        Remarks = b.IsdescNull() ? null : b.desc,
                        RegDescription = $"Lecz. zw. - {animal.ChipNo}",
                        CureType = 1,
                        Diagnosis = b.IsdiagnosisNull() ? null : b.diagnosis
                    });

                    events.AddRange(animalCures);

                    // This query is lazy. The Count below and the Where passed to AddRange each
                    // enumerate it, so each pass builds new Vaccination objects, and only those
                    // from the second pass are saved. A legacy vaccine id missing from the scheme
                    // map gives a null Schema.
                    var animalVaccinations = vaccinations.Where(x => x.id_animal == item.animal.ID_animal).Select(b => new Vaccination
                    {
                        IdCompany = _idCompany,
                        Animal = animal,
                        Date = b.date,
                        Schema = vaccinationSchemes.ContainsKey(b.id_vaccine) ? vaccinationSchemes[b.id_vaccine].Item1 : null,
                        IdVaccine = vaccinationSchemes.ContainsKey(b.id_vaccine) ? vaccinationSchemes[b.id_vaccine].Item2 : 0,
                        IdUser = (b.IsdoctorNull() ? (int?)null : users.Values.FirstOrDefault(x => x.Symbol == b.doctor)?.Id) ?? _userId,
                        SerieAndNumber = b.IsnumberNull() ? null : b.number,
                        Remarks = b.IsnoteNull() ? null : b.note,
                        ValidDate = b.Isvalid_timeNull() ? (DateTime?)null : b.valid_time,
                        RegDescription = $"Szcz. zw. - {animal.ChipNo}"
                    });

                    // Vaccinations without a scheme are only counted and logged here. The next
                    // statement leaves them out of the saved events.
                    var countNull = animalVaccinations.Count(x => x.Schema == null);

                    if (countNull > 0)
                    {
                        _logger.Info($"pominięto {countNull} rekordów szczepień dla zwierzęcia {item.registration.id_animal}... brak typu szczepienia");
                    }

                    events.AddRange(animalVaccinations.Where(x => x.Schema != null));

                    // Events are ordered by date. Events on the same date are then ordered by
                    // their scheme's type, and events without a scheme are ordered as type 10.
                    // Numbers are drawn in this order, so they follow the animal's history.
                    events = events.OrderBy(x => x.Date).ThenBy(x => x.Schema?.Type ??  10).ToList();

                    // Releases, cures and vaccinations get new numbers from the events service
                    // based on the event date, the scheme's numbering type and prefix, and the
                    // company. The intake keeps its legacy number, and the other event kinds are
                    // saved without one.
                    foreach (var eventItem in events)
                    {
                        if (eventItem is Output)
                        {
                            eventItem.Number = new Number(_eventsService.GetNextOutputNumber(eventItem.Date, eventItem.Schema.NumberType, eventItem.Schema.NumberPrefix, _idCompany).ToShortString(), eventItem.Schema.NumberPrefix);
                        }
                        else if (eventItem is Cure)
                        {
                            eventItem.Number = new Number(_eventsService.GetNextCureNumber(eventItem.Date, eventItem.Schema.NumberType, eventItem.Schema.NumberPrefix, _idCompany).ToShortString(), eventItem.Schema.NumberPrefix);
                        }
                        else if (eventItem is Vaccination)
                        {
                            eventItem.Number = new Number(_eventsService.GetNextVaccinationNumber(eventItem.Date, eventItem.Schema.NumberType, eventItem.Schema.NumberPrefix, _idCompany).ToShortString(), eventItem.Schema.NumberPrefix);
                        }

                        // Each event is saved immediately after its number is assigned, with an
                        // empty document list and the remaining arguments null.
                        _eventsService.SaveEvent(eventItem, new List<Core.Services.Model.Config.Document>(), null, null, null);
                    }
                }

                _logger.Info($"                              ...zaimportowano {registrations.Count} rekordów");

                _logger.Info("Rejestr zgłoszeń...");

                // Notifications are not filtered by the cutoff date and have no box. They reuse
                // the same kind and dictionary lookups as registrations.
                foreach (var reg in notifications)
                {
                    var item = new { notification = reg.Item1, animal = reg.Item2 };

                    var kind = kinds.FirstOrDefault(k => k.Description == item.animal.kind);

                    int? pictureId = null;
                    if (!item.animal.Isid_pictureNull() && pictures.TryGetValue(item.animal.id_picture, out var pictureValue))
                    {
                        pictureId = pictureValue;
                    }

                    var animal = new Animal
                    {
                        Name = item.animal.IsnameNull() ? "-" : item.animal.name,
                        IdKind = kind.Id,
                        IdRace = item.animal.IsraceNull() || String.IsNullOrWhiteSpace(item.animal.race) ? (int?)null : kind.Races.FirstOrDefault(r => r.Description == item.animal.race)?.Id,
                        IdRegion = item.animal.IsregionNull() || String.IsNullOrWhiteSpace(item.animal.region) ? (int?)null : GetDictionaryItem(regions, item.animal.region?.ToLower()),
                        IdColour = item.animal.IscolourNull() || String.IsNullOrWhiteSpace(item.animal.colour) ? (int?)null : GetDictionaryItem(colours, item.animal.colour?.ToLower()),
                        IdCommune = item.animal.IscommuneNull() || String.IsNullOrWhiteSpace(item.animal.commune) ? (int?)null : GetDictionaryItem(communes, item.animal.commune?.Replace(" - ", "-").ToLower()),
                        IdPicture = pictureId,
                        IdSize = item.animal.IssizeNull() || String.IsNullOrWhiteSpace(item.animal.size) ? (int?)null : GetDictionaryItem(sizes, item.animal.size?.ToLower()),
                        ChipNo = item.animal.IschipNoNull() ? null : item.animal.chipNo,
                        DateOfBirth = item.animal.IsageNull() ? (DateTime?)null : item.animal.age,
                        Note = item.animal.IsnoteNull() ? null : item.animal.note,
                        Sex = (int)item.animal.sex,
                        Weight = item.animal.IsweightNull() ? (decimal?)null : (decimal)item.animal.weight,
                        Description = item.animal.IsdescNull() ? null : item.animal.desc
                    };

                    // A null person gives no customer. Otherwise the person id is looked up
                    // directly in the customers map.
                    var customer = item.notification.Isid_personNull() ? null : customers[item.notification.id_person];

                    // The legacy notification type is cast to int and used as the key of the map
                    // that GetNotificationSchemes builds from NotificationType.
                    var notificationScheme = notificationSchemes[(int)item.notification.type];

                    // The notification number is the raw legacy animal id. It is not split into
                    // prefix and number the way intake numbers are.
                    var notification = new Notification
                    {
                        IdCompany = _idCompany,
                        Date = item.notification.date,
                        Number = new Number
                        {
                            RawNumber = item.notification.id_animal
                        },
                        Schema = notificationScheme,
                        Customer = customer,
                        Description = item.notification.IsnoteNull() ? null : item.notification.note,
                        RegDescription = $"Zgłosz. zw. - {animal.ChipNo}",
                        IdNotificationType = notificationScheme.NotificationType,
                        IdUser = getUserId(item.notification.Isid_user1Null() ? 0 : item.notification.id_user1) ?? _userId,
                        IdUser1 = getUserId(item.notification.Isid_user2Null() ? -1 : item.notification.id_user2),
                        Animal = animal
                    };

                    _eventsService.SaveEvent(notification, new List<Core.Services.Model.Config.Document>(), null, null, null);
                }

                _logger.Info($"                              ...zaimportowano {notifications.Count} rekordów");
            }

            _logger.Info("");
            _logger.Info("ZAKOŃCZONO OPERACJĘ IMPORTU DANYCH");
        }

        /// <summary>
        /// Returns the mapped id, or logs the missing key and returns null. Callers pass lowercased
        /// text and check it for null or whitespace first, so a null key never reaches ContainsKey.
        /// </summary>
        private int? GetDictionaryItem(IDictionary<string, int> dictionary, string key)
        {
            if (dictionary.ContainsKey(key))
            {
                return dictionary[key];
            }

            _logger.Info("Nie znaleziono słownika o wartości: " + key);
            return null;
        }

        /// <summary>
        /// Creates one Customer per legacy person and hands them all to ImportData in a single
        /// call. The returned map keeps the same Customer instances under their legacy ids, so
        /// events point to exactly those objects.
        /// </summary>
        private IDictionary<int, Customer> ImportCustomers()
        {
            _logger.Info("Klienci...");

            using (PersonTableAdapter atableAdapter = new PersonTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                // Status is 3 for persons on the legacy black list and 0 otherwise. Type defaults
                // to 1 when null. Every person gets the same fixed document type, and a consent
                // record stamped with the current time and the acting user.
                var items = atableAdapter.GetData().AsEnumerable().Select(x => new { id = x.ID_person, customer = new Customer
                {
                    Id = 0,
                    Name = x.IsnameNull() ? "" : x.name,
                    Address = new Address
                    {
                        Street = x.IsstreetNull() ? null : x.street,
                        City = x.IscityNull() ? null : x.city,
                        PostCode = x.Ispost_codeNull() ? null : x.post_code,
                        Voivodoship = x.IsvoivodoshipNull() ? null : x.voivodoship,
                        Commune = x.IscommuneNull() ? null : x.commune
                    },
                    Phone = GetPhone(x),
                    DocType = "Dowód osobisty",
                    DocNumber = x.Isidentity_cardNull() ? null : x.identity_card,
                    Email = x.IsemailNull() ? null : x.email,
                    Info = x.IsnoteNull() ? null : x.note,
                    Status = x.Ison_black_listNull() || !x.on_black_list ? 0 : 3,
                    Pesel = x.IspeselNull() ? null : x.pesel,
                    Nip = x.IsnipNull() ? null : x.nip,
                    Type = x.IstypeNull() ? 1 : x.type,
                    Giodo = new CustomerGiodo
                    {
                        InputDate = DateTime.Now,
                        InputUserSymbol = _user
                    }
                }
                }).ToList();

                _customerService.ImportData(items.Select(x => x.customer).ToList());

                _logger.Info($"                              ...zaimportowano {items.Count} rekordów");

                return items.ToDictionary(x => x.id, x => x.customer);
            }
        }

        /// <summary>
        /// Every legacy user gets the set from Permissions.JoinPermissions(). Legacy name, active
        /// flag, symbol and password are copied as they are.
        /// </summary>
        private IDictionary<int, User> ImportUsers()
        {
            _logger.Info("Użytkownicy...");

            using (UsersTableAdapter atableAdapter = new UsersTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                var items = atableAdapter.GetData().AsEnumerable().Select(x => new { id = x.ID_user, user = new User
                {
                    Name = x.IsnameNull() ? null : x.name,
                    IsActive = !x.not_active,
                    Symbol = x.symbol,
                    Password = x.password,
                    Permissions = Ellenia.Shelter.Services.Model.Config.Permissions.JoinPermissions()
                } }).ToList();

                // Adds an inactive user with no permissions under key 0. Start's fallback author
                // _userId reads its id.
                items.Add(new { id = 0, user = new User
                {
                    Name = "Import",
                    IsActive = false,
                    Symbol = "Import",
                    Permissions = ""
                } });

                // Each user is saved one by one through UpdateUser for the target company.
                foreach (var user in items)
                {
                    _configurationService.UpdateUser(user.user, true, _idCompany, _user);
                }

                _logger.Info($"                              ...zaimportowano {items.Count} rekordów");

                return items.ToDictionary(x => x.id, x => x.user);
            }
        }

        /// <summary>
        /// Groups animals by the exact kind text. Each kind's Sequence is its group index in
        /// first-seen order. Its races are the distinct non-blank race texts among that group's
        /// animals, each created through NewRace.
        /// </summary>
        private IList<Kind> ImportKindsAndRaces(IList<AnimalRow> animals)
        {
            _logger.Info("Gatunki...");

            var items = animals.Where(x => !x.IskindNull() && !String.IsNullOrWhiteSpace(x.kind)).GroupBy(x => x.kind).Select((grouped, i) =>
            {
                var kind = new Kind
                {
                    Description = grouped.Key,
                    Sequence = i
                };

                kind.Races = grouped.Where(x => !x.IsraceNull() && !String.IsNullOrWhiteSpace(x.race)).Select(x => x.race).Distinct().Select(r => kind.NewRace(r)).ToList();

                return kind;
            }).ToList();
            
            _configurationService.UpdateKinds(_idCompany, _user, items);

            _logger.Info($"                              ...zaimportowano {items.Count} rekordów");

            return items;
        }

        private IDictionary<string, int> ImportColours(IList<AnimalRow> animals)
        {
            _logger.Info("Umaszczenie...");

            // Distinct works on the raw colour text, and Sequence is its first-seen index. The
            // returned map lowercases descriptions and reads each Id after UpdateColours has run.
            var items = animals.Where(x => !x.IscolourNull() && !String.IsNullOrWhiteSpace(x.colour)).Select(x => x.colour).Distinct().Select((x, i) => new Colour
            {
                Description = x,
                Sequence = i
            }).ToList();

            _configurationService.UpdateColours(_idCompany, _user, items);

            _logger.Info($"                              ...zaimportowano {items.Count} rekordów");
            
            return items.ToDictionary(k => k.Description?.ToLower(), v => v.Id);
        }

        private IDictionary<string, int> ImportSizes(IList<AnimalRow> animals)
        {
            _logger.Info("Rozmiary...");

            // Same pattern as colours: distinct raw size text in first-seen order, returned with
            // lowercased keys and the ids present after UpdateSizes.
            var items = animals.Where(x => !x.IssizeNull() && !String.IsNullOrWhiteSpace(x.size)).Select(x => x.size).Distinct().Select((x, i) => new Size
            {
                Description = x,
                Sequence = i
            }).ToList();

            _configurationService.UpdateSizes(_idCompany, _user, items);

            _logger.Info($"                              ...zaimportowano {items.Count} rekordów");

            return items.ToDictionary(k => k.Description?.ToLower(), v => v.Id);
        }

        private IDictionary<string, int> ImportRegions(IList<AnimalRow> animals)
        {
            _logger.Info("Regiony...");

            // Same pattern as colours: distinct raw region text in first-seen order, returned with
            // lowercased keys and the ids present after UpdateRegions.
            var items = animals.Where(x => !x.IsregionNull() && !String.IsNullOrWhiteSpace(x.region)).Select(x => x.region).Distinct().Select((x, i) => new Region
            {
                Description = x,
                Sequence = i
            }).ToList();

            _configurationService.UpdateRegions(_idCompany, _user, items);

            _logger.Info($"                              ...zaimportowano {items.Count} rekordów");

            return items.ToDictionary(k => k.Description?.ToLower(), v => v.Id);
        }

        /// <summary>
        /// Each legacy commune also becomes a customer carrying its name, tax number and address.
        /// The customers are imported before the communes that reference them are saved.
        /// </summary>
        private IDictionary<string, int> ImportCommunes()
        {
            _logger.Info("Gminy...");

            using (CommuneTableAdapter atableAdapter = new CommuneTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                var items = atableAdapter.GetData().Select(x => new Commune
                {
                    ShortName = x.shortName,
                    ContractDate = x.IscontractDateNull() ? (DateTime?)null : x.contractDate,
                    Customer = new Customer
                    {
                        Name = x.name,
                        Nip = x.IsnipNull() ? null : x.nip,
                        Address = new Address
                        {
                            City = x.IscityNull() ? null : x.city,
                            Street = x.IsaddressNull() ? null : x.address
                        },
                        Giodo = new CustomerGiodo
                        {
                            InputDate = DateTime.Now,
                            InputUserSymbol = _user
                        }
                    }
                }
                ).ToList();

                _customerService.ImportData(items.Select(x => x.Customer).ToList());
                _configurationService.UpdateCommunes(_idCompany, _user, items);

                _logger.Info($"                              ...zaimportowano {items.Count} rekordów");

                // Keys get the same normalisation as the animal commune text: " - " becomes "-",
                // then the text is lowercased. Example: "Stare - Miasto" becomes "stare-miasto".
                return items.ToDictionary(k => k.ShortName?.Replace(" - ", "-").ToLower(), v => v.Id);
            }
        }

        /// <summary>
        /// Rows whose id_animal is "-1" hold the preference definitions. Each distinct name becomes
        /// an unchecked Preference in first-seen order. The map is keyed by the exact name, which
        /// is what GetAdoptionPreferences returns per animal.
        /// </summary>
        private IDictionary<string, int> ImportPreferences()
        {
            _logger.Info("Preferencje adopcji...");

            using (Adoption_preferenceTableAdapter atableAdapter = new Adoption_preferenceTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                var items = atableAdapter.GetData().Where(x => x.id_animal == "-1").Select(x => x.name).Distinct().ToList().Select((x, i) => new Preference
                {
                    Sequence = i,
                    Checked = false,
                    Description = x
                }).ToList();

                _configurationService.UpdatePreferences(_idCompany, _user, items);

                _logger.Info($"                              ...zaimportowano {items.Count} rekordów");

                return items.ToDictionary(k => k.Description, v => v.Id);
            }
        }

        /// <summary>
        /// Boxes are keyed by legacy ID_box, which is how the box history refers to them.
        /// Registrations match boxes by text instead.
        /// </summary>
        private IDictionary<int, Box> ImportBoxes()
        {
            _logger.Info("Boksy...");

            using (BoxTableAdapter atableAdapter = new BoxTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                var items = atableAdapter.GetData().ToList().Select(x => new { id = x.ID_box, key = x.sector + x.number, box = new Box
                {
                    IdCompany = _idCompany,
                    Number = x.number,
                    Sector = x.IssectorNull() ? null : x.sector,
                    Description = x.IsdescNull() ? null : x.desc
                }
                }).ToList();

                _configurationService.UpdateBoxes(_idCompany, _user, items.Select(x => x.box).ToList());

                _logger.Info($"                              ...zaimportowano {items.Count} rekordów");

                return items.ToDictionary(k => k.id, v => v.box);
            }
        }

        private IDictionary<string, Tuple<VaccinationScheme, int>> ImportVaccinationScheme()
        {
            _logger.Info("Słownik szczepień...");

            using (Vaccination_dicTableAdapter atableAdapter = new Vaccination_dicTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                // Every legacy vaccine row becomes a Vaccine whose Symbol is the legacy
                // ID_vaccine. The row's identifier and required flag are kept beside it for
                // grouping.
                var items = atableAdapter.GetData().ToList().Select((x, i) => new { identifier = x.IsidentifierNull() ? null : x.identifier, required = x.required, vaccine = new Vaccine
                {
                    Symbol = x.ID_vaccine,
                    Validity = x.valid_time,
                    Description = x.IsdescNull() ? null : x.desc
                }
                }).ToList();

                _configurationService.UpdateVaccines(_idCompany, _user, items.Select(x => x.vaccine).ToList());

                _logger.Info($"                              ...zaimportowano {items.Count} rekordów");
                _logger.Info("Schematy szczepień...");

                // Groups vaccines by identifier, or by description when the identifier is empty.
                // Each group becomes one active scheme numbered by year with prefix "S". The
                // scheme lists its vaccine ids separated by semicolons and takes the required flag
                // of its first vaccine. A blank key gets the fixed fallback name.
                foreach (var grouper in items.GroupBy(x => string.IsNullOrEmpty(x.identifier) ? x.vaccine.Description : x.identifier))
                {
                    _configurationService.UpdateScheme(new VaccinationScheme
                    {
                        NumberType = NumberingType.byYear,
                        NumberPrefix = "S",
                        Name = string.IsNullOrWhiteSpace(grouper.Key) ? "Inne szczepienia" : grouper.Key,
                        Vaccines = String.Join(";", grouper.Select(x => x.vaccine.Id)),
                        IsActive = true,
                        IsRequired = grouper.First().required,
                        Kind = 0
                    }, false, _idCompany, _user);
                }

                // Schemes are read back so the returned map holds the saved objects.
                var schemes = _configurationService.GetVaccinationSchemes(_idCompany);

                _logger.Info($"                              ...zaimportowano {items.Count} rekordów");

                // Finds each vaccine's scheme by wrapping both the list and the id in semicolons.
                // Example: a list "3;11" becomes ";3;11;", which contains ";11;" but not ";1;".
                // The map is keyed by the legacy vaccine symbol and pairs the scheme with the new
                // vaccine id.
                return items.ToDictionary(k => k.vaccine.Symbol, x => new Tuple<VaccinationScheme, int>(schemes.FirstOrDefault(y => (";" + y.Vaccines + ";").Contains($";{x.vaccine.Id};")), x.vaccine.Id));
            }
        }

        private IDictionary<int, InputScheme> ImportInputSchemes(ConfigRow config)
        {
            _logger.Info("Słownik przyjęć...");

            // All existing input schemes returned for company 0 are deleted first, so repeated
            // runs do not pile up schemes.
            foreach (var item in _configurationService.GetInputSchemes(0))
            {
                _configurationService.DeleteScheme(item.Id, _idCompany, _user);
            }

            using (RegIn_dicTableAdapter schemeTableAdapter = new RegIn_dicTableAdapter())
            {
                schemeTableAdapter.Connection.ConnectionString = _connectionString;

                var allItems = schemeTableAdapter.GetData().ToList();

                // Rows with no parent, or parent 0, become input types. Sequence is the legacy id,
                // so the original order is kept.
                var items = allItems.Where(x => x.Isparent_idNull() || x.parent_id == 0).Select((x, i) => new { id = x.id, input = new InputType
                {
                    Sequence = x.id,
                    Description = x.name,
                    HasCustomer = true
                } }
            ).ToList();

                var types = items.Select(x => x.input).ToList();

                // The extra "unknown" type goes one past the highest sequence, or gets 1 when
                // there are no types. Example: ids 1, 2 and 5 give 6.
                var unknown = new InputType
                {
                    Sequence = (types.Max(x => (int?)x.Sequence) ?? 0) + 1,
                    Description = "nieznany",
                    HasCustomer = true
                };

                types.Add(unknown);

                _configurationService.UpdateInputTypes(_idCompany, _user, types);

                _logger.Info($"                              ...zaimportowano {types.Count} rekordów");
                _logger.Info("Schematy przyjęć...");

                // Every legacy row, child or root, becomes a scheme. Its type is its own when it
                // is a root, otherwise its parent's. Config format 0 numbers by year, 1 by month,
                // and any other value by sequence.
                var schemes = allItems.Select(x => new { id = x.id, scheme = new InputScheme
                {
                    NumberType = config.format == 0 ? NumberingType.byYear : config.format == 1 ? NumberingType.byMonth : NumberingType.bySequence,
                    NumberPrefix = config.animal_prefix_dogs,
                    Name = x.name,
                    IsActive = true,
                    InputType = items.FirstOrDefault(y => y.id == (x.Isparent_idNull() || x.parent_id == 0 ? x.id : x.parent_id)).input,
                    Quarantine = config.quarantine
                } }
            ).ToList();

                foreach (var item in schemes)
                {
                    _configurationService.UpdateScheme(item.scheme, false, _idCompany, _user);
                }

                _unknownInputScheme = new InputScheme
                {
                    NumberType = config.format == 0 ? NumberingType.byYear : config.format == 1 ? NumberingType.byMonth : NumberingType.bySequence,
                    NumberPrefix = config.animal_prefix_dogs,
                    Name = "nieznany",
                    IsActive = true,
                    InputType = unknown,
                    Quarantine = config.quarantine
                };

                // The fallback scheme's Id is taken from the value UpdateScheme returns. The other
                // schemes are saved without reading a return value.
                _unknownInputScheme.Id = _configurationService.UpdateScheme(_unknownInputScheme, false, _idCompany, _user);

                _logger.Info($"                              ...zaimportowano {schemes.Count} rekordów");

                return schemes.ToDictionary(k => k.id, v => v.scheme);
            }
        }

        private IDictionary<int, OutputScheme> ImportOutputSchemes()
        {
            _logger.Info("Słownik wydań...");

            // As with intake schemes, all existing output schemes for company 0 are removed before
            // importing.
            foreach (var item in _configurationService.GetOutputSchemes(0))
            {
                _configurationService.DeleteScheme(item.Id, _idCompany, _user);
            }

            using (RegOut_dicTableAdapter schemeTableAdapter = new RegOut_dicTableAdapter())
            {
                schemeTableAdapter.Connection.ConnectionString = _connectionString;

                var allItems = schemeTableAdapter.GetData().ToList();

                // Root rows become output types with the legacy id as Sequence. Only legacy types
                // 1 and 2 require a customer, and a missing name becomes "brak".
                var items = allItems.Where(x => x.Isparent_idNull() || x.parent_id == 0).Select((x, i) => new { id = x.id, output = new OutputType
                {
                    Sequence = x.id,
                    Description = x.IsnameNull() ? "brak" : x.name,
                    HasCustomer = x.id == 1 || x.id == 2
                } }).ToList();

                var types = items.Select(x => x.output).ToList();

                _configurationService.UpdateOutputTypes(_idCompany, _user, types);

                _logger.Info($"                              ...zaimportowano {types.Count} rekordów");
                _logger.Info("Schematy wydań...");

                // Every release scheme is numbered by year with prefix "W" and takes its own type,
                // or its parent's type for child rows.
                var schemes = allItems.Select(x => new { id = x.id, scheme = new OutputScheme
                {
                    NumberType = NumberingType.byYear,
                    NumberPrefix = "W",
                    Name = x.IsnameNull() ? "brak" : x.name,
                    IsActive = true,
                    OutputType = items.FirstOrDefault(y => y.id == (x.Isparent_idNull() || x.parent_id == 0 ? x.id : x.parent_id)).output
                } }
            ).ToList();

                foreach (var item in schemes)
                {
                    _configurationService.UpdateScheme(item.scheme, false, _idCompany, _user);
                }

                _logger.Info($"                              ...zaimportowano {schemes.Count} rekordów");

                return schemes.ToDictionary(k => k.id, v => v.scheme);
            }
        }

        /// <summary>
        /// Reads pictures with a plain OleDb command, because the column names contain spaces. The
        /// result maps legacy picture ids to the ids returned by SavePicture.
        /// </summary>
        private IDictionary<int, int> ImportPictures()
        {
            _logger.Info("Zdjęcia...");

            Dictionary<int, int> results = new Dictionary<int, int>();

            using (var conn = new OleDbConnection(_connectionString))
            {
                OleDbCommand cmd = new OleDbCommand("SELECT [ID picture], [picture] FROM [Picture]", conn);
                conn.Open();

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Any failure on a row, including a cast error or a duplicate id in
                        // results, is logged and skips only that picture.
                        try
                        {
                            if (!reader.IsDBNull(0) && !reader.IsDBNull(1))
                            {
                                var id = (int) reader["ID picture"];
                                var data = (byte[]) reader["picture"];

                                var pictureId = _eventsService.SavePicture(data);

                                results.Add(id, pictureId);
                            }
                        }
                        catch (Exception)
                        {
                            _logger.Info("Błąd podczas importu zdjęcia");
                        }
                    }
                }
            }

            _logger.Info($"                              ...zaimportowano {results.Count} rekordów");

            return results;
        }

        /// <summary>
        /// An inner join on the animal id, in intake-date order, since LINQ Join keeps the outer
        /// order. Registrations with no matching animal are dropped. An animal with several
        /// registrations appears once per registration, and each one gets its own Animal object in
        /// Start.
        /// </summary>
        private IList<Tuple<RegistrationRow, AnimalRow>> GetRegistrations(AnimalDataTable animals)
        {
            using (RegistrationTableAdapter atableAdapter = new RegistrationTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                return atableAdapter.GetData().OrderBy(x => x.date_in).Join(animals, o => o.id_animal, i => i.ID_animal, (o, i) => new Tuple<RegistrationRow, AnimalRow>(o, i)).ToList();
            }
        }

        /// <summary>
        /// Same join for notifications, ordered by notification date.
        /// </summary>
        private IList<Tuple<NotificationRow, AnimalRow>> GetNotifications(AnimalDataTable animals)
        {
            using (NotificationTableAdapter atableAdapter = new NotificationTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                return atableAdapter.GetData().OrderBy(x => x.date).Join(animals, o => o.id_animal, i => i.ID_animal, (o, i) => new Tuple<NotificationRow, AnimalRow>(o, i)).ToList();
            }
        }

        /// <summary>
        /// Joins the non-empty phone numbers with a comma. Example: phone "123" with no cellphone
        /// gives "123". Both set gives "123, 456". Neither set gives an empty string.
        /// </summary>
        private string GetPhone(PersonRow row)
        {
            var phone = row.IsphoneNull() ? null : row.phone;
            var cell = row.IscellphoneNull() ? null : row.cellphone;

            return String.Join(", ", new List<string> { phone, cell }.Where(p => !String.IsNullOrEmpty(p)).ToList());
        }

        /// <summary>
        /// Returns (animal id, preference name) pairs only for per-animal rows whose value flag is
        /// true.
        /// </summary>
        private IList<Tuple<string, string>> GetAdoptionPreferences()
        {
            using (Adoption_preferenceTableAdapter atableAdapter = new Adoption_preferenceTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                return atableAdapter.GetData().Where(x => x.id_animal != "-1" && x.value).Select(x => new Tuple<string, string>(x.id_animal, x.name)).ToList();
            }
        }

        /// <summary>
        /// The whole table is loaded once. Start filters it in memory for each animal.
        /// </summary>
        private Box_historyDataTable GetBoxHistory()
        {
            using (Box_historyTableAdapter atableAdapter = new Box_historyTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                return atableAdapter.GetData();
            }
        }

        private CureDataTable GetCures()
        {
            using (CureTableAdapter atableAdapter = new CureTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                return atableAdapter.GetData();
            }
        }

        private VaccinationDataTable GetVacinations()
        {
            using (VaccinationTableAdapter atableAdapter = new VaccinationTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                return atableAdapter.GetData();
            }
        }

        /// <summary>
        /// Schemes are keyed by NotificationType, which must match the legacy notification type
        /// codes cast to int.
        /// </summary>
        private IDictionary<int, NotificationScheme> GetNotificationSchemes()
        {
            return _configurationService.GetNotificationSchemes(_idCompany).ToDictionary(x => x.NotificationType, x => x);
        }

        private IList<InspectionScheme> GetInspectionSchemes()
        {
            return _configurationService.GetInspectionSchemes(_idCompany);
        }

        /// <summary>
        /// Keyed by CureType. Start only uses the first value, regardless of its key.
        /// </summary>
        private IDictionary<int, CureScheme> GetCureSchemes()
        {
            return _configurationService.GetCureSchemes(_idCompany).ToDictionary(x => x.CureType, x => x);
        }

        /// <summary>
        /// Needs at least one legacy config row and only uses the first. Spaces are removed from
        /// the tax number and the post code before the company is updated.
        /// </summary>
        private ConfigRow ImportConfiguration()
        {
            using (ConfigTableAdapter atableAdapter = new ConfigTableAdapter())
            {
                atableAdapter.Connection.ConnectionString = _connectionString;

                var config = atableAdapter.GetData().First();

                var company = _configurationService.GetCompany(false);
                company.Name = config.IsnameNull() ? null : config.name;
                company.Nip = config.IsnipNull() ? null : config.nip.Replace(" ", "");
                company.Phone = config.IsphoneNull() ? null : config.phone;
                company.FirstName = config.IspersonNull() ? null : config.person;
                company.Email = config.IsemailNull() ? null : config.email;
                company.Address.City = config.IscityNull() ? null : config.city;
                company.Address.Street = config.IsstreetNull() ? null : config.street;
                company.Address.PostCode = config.Ispost_codeNull() ? null : config.post_code.Replace(" ", "");
                company.BankName = config.IsbankNull() ? null : config.bank;
                company.BankAccount = config.IsaccountNull() ? null : config.account;

                _configurationService.UpdateCompany(company, _idCompany, _user);

                return config;
            }
        }

        /// <summary>
        /// Splits a legacy animal id into prefix and number by format. Format 3 keeps the id as the
        /// number. Format 2 takes the last character as prefix. Format 1 expects
        /// number/month/year-with-prefix. Any other format expects number/year-with-prefix. The
        /// combined "prefix number" text is returned, but Start only uses the out values.
        /// </summary>
        private string NumberYear(int format, string id, out string prefix, out string number)
        {
            if (format == 3)
            {
                prefix = string.Empty;
                number = id;
            }
            else if (format == 2)
            {
                // Example: "123 A" gives prefix "A" and, after trimming, number "123".
                prefix = id.Substring(id.Length - 1);
                number = id.Substring(0, id.Length - 1);

                number = number.Trim();
            }
            else
            {
                prefix = string.Empty;
                number = string.Empty;

                var pos = id.IndexOf("/");

                if (pos == -1)
                {
                    // With no slash, both out values stay empty and the raw id is returned.
                    return id;
                }

                var newNumber = id.Substring(0, pos);
                var newYear = id.Substring(pos + 1);

                var month = string.Empty;

                if (format == 1)
                {
                    pos = newYear.IndexOf("/");

                    if (pos == -1)
                    {
                        return id;
                    }

                    month = newYear.Substring(0, pos);
                    newYear = newYear.Substring(pos + 1);
                }

                newYear = newYear.Trim();

                // The last character of the trimmed year part is the prefix. Example for format 0:
                // "15/98A" gives prefix "A" and number "98/15".
                prefix = newYear.Substring(newYear.Length - 1);

                if (format == 1)
                {
                    // Example for format 1: "15/3/98A" gives month "3", prefix "A" and number
                    // "98/3/15".
                    number = newYear.Substring(0, newYear.Length - 1) + "/" + month + "/" + newNumber;
                }
                else
                {
                    number = newYear.Substring(0, newYear.Length - 1) + "/" + newNumber;
                }
            }

            return prefix + " " + number;
        }
    }
}
