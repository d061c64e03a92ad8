namespace Ellenia.Shelter.Gui.Properties {
    /// <summary>
    ///   Klasa zasobu wyszukiwania z końcówknami, itp.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana za pomocą narzędzia StronglyTypedResourceBuilder
    // za pomocą narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie menedżera zasobów używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ellenia.Shelter.Gui.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Zastępuje bieżącą właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobu za pomocą tej silnie typizowanej klasy zasobu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz zdjęcie.
        /// </summary>
        public static string ANIMAL_ADD_PICTURE {
            get {
                return ResourceManager.GetString("ANIMAL_ADD_PICTURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Badanie adoptera.
        /// </summary>
        public static string ANIMAL_ADOPTION_CONTROL {
            get {
                return ResourceManager.GetString("ANIMAL_ADOPTION_CONTROL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Preferencje adopcyjne.
        /// </summary>
        public static string ANIMAL_ADOPTION_PREFERENCES {
            get {
                return ResourceManager.GetString("ANIMAL_ADOPTION_PREFERENCES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wynik ankiety.
        /// </summary>
        public static string ANIMAL_ADOPTION_RESULT {
            get {
                return ResourceManager.GetString("ANIMAL_ADOPTION_RESULT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wiek.
        /// </summary>
        public static string ANIMAL_AGE {
            get {
                return ResourceManager.GetString("ANIMAL_AGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Adnotacje.
        /// </summary>
        public static string ANIMAL_ANNOTATIONS {
            get {
                return ResourceManager.GetString("ANIMAL_ANNOTATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Średni wiek.
        /// </summary>
        public static string ANIMAL_AVG_AGE {
            get {
                return ResourceManager.GetString("ANIMAL_AVG_AGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nr boksu.
        /// </summary>
        public static string ANIMAL_BOX {
            get {
                return ResourceManager.GetString("ANIMAL_BOX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kastracja.
        /// </summary>
        public static string ANIMAL_CASTRATION {
            get {
                return ResourceManager.GetString("ANIMAL_CASTRATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmień zdjęcie.
        /// </summary>
        public static string ANIMAL_CHANGE_PICTURE {
            get {
                return ResourceManager.GetString("ANIMAL_CHANGE_PICTURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Chip.
        /// </summary>
        public static string ANIMAL_CHIP {
            get {
                return ResourceManager.GetString("ANIMAL_CHIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Umaszczenie.
        /// </summary>
        public static string ANIMAL_COLOUR {
            get {
                return ResourceManager.GetString("ANIMAL_COLOUR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Gmina.
        /// </summary>
        public static string ANIMAL_COMMUNE {
            get {
                return ResourceManager.GetString("ANIMAL_COMMUNE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data.
        /// </summary>
        public static string ANIMAL_DATE {
            get {
                return ResourceManager.GetString("ANIMAL_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przyjęcie.
        /// </summary>
        public static string ANIMAL_DATE_IN {
            get {
                return ResourceManager.GetString("ANIMAL_DATE_IN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data nie.
        /// </summary>
        public static string ANIMAL_DATE_NOT {
            get {
                return ResourceManager.GetString("ANIMAL_DATE_NOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data urodzenia.
        /// </summary>
        public static string ANIMAL_DATE_OF_BIRTH {
            get {
                return ResourceManager.GetString("ANIMAL_DATE_OF_BIRTH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wydanie.
        /// </summary>
        public static string ANIMAL_DATE_OUT {
            get {
                return ResourceManager.GetString("ANIMAL_DATE_OUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń zdjęcie.
        /// </summary>
        public static string ANIMAL_DELETE_PICTURE {
            get {
                return ResourceManager.GetString("ANIMAL_DELETE_PICTURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Opis zwierzęcia.
        /// </summary>
        public static string ANIMAL_DESC {
            get {
                return ResourceManager.GetString("ANIMAL_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Edycja danych zwierzęcia.
        /// </summary>
        public static string ANIMAL_EDIT_DATA {
            get {
                return ResourceManager.GetString("ANIMAL_EDIT_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Osoba dostarczająca.
        /// </summary>
        public static string ANIMAL_IN_PERSON {
            get {
                return ResourceManager.GetString("ANIMAL_IN_PERSON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Adnotacje przy przyjęciu.
        /// </summary>
        public static string ANIMAL_IN_REMARKS {
            get {
                return ResourceManager.GetString("ANIMAL_IN_REMARKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Schronisko przyjęcia.
        /// </summary>
        public static string ANIMAL_IN_SHELTER {
            get {
                return ResourceManager.GetString("ANIMAL_IN_SHELTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Schronisko zaprzyjaźnione.
        /// </summary>
        public static string ANIMAL_IN_SHELTER2 {
            get {
                return ResourceManager.GetString("ANIMAL_IN_SHELTER2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sposób przyjęcia.
        /// </summary>
        public static string ANIMAL_IN_TYPE {
            get {
                return ResourceManager.GetString("ANIMAL_IN_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do L.P..
        /// </summary>
        public static string ANIMAL_INPUT_NO {
            get {
                return ResourceManager.GetString("ANIMAL_INPUT_NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nr przyjęcia.
        /// </summary>
        public static string ANIMAL_INPUT_NUMBER {
            get {
                return ResourceManager.GetString("ANIMAL_INPUT_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Gatunek.
        /// </summary>
        public static string ANIMAL_KIND {
            get {
                return ResourceManager.GetString("ANIMAL_KIND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data.
        /// </summary>
        public static string ANIMAL_LAST_CHANGE {
            get {
                return ResourceManager.GetString("ANIMAL_LAST_CHANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Znak graficzny.
        /// </summary>
        public static string ANIMAL_MARK {
            get {
                return ResourceManager.GetString("ANIMAL_MARK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Imię.
        /// </summary>
        public static string ANIMAL_NAME {
            get {
                return ResourceManager.GetString("ANIMAL_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Identyfikator (Imię).
        /// </summary>
        public static string ANIMAL_NAME_ID {
            get {
                return ResourceManager.GetString("ANIMAL_NAME_ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nr zgłoszenia.
        /// </summary>
        public static string ANIMAL_NOTIFY_NO {
            get {
                return ResourceManager.GetString("ANIMAL_NOTIFY_NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Operacje chirurgiczne.
        /// </summary>
        public static string ANIMAL_OPERATION {
            get {
                return ResourceManager.GetString("ANIMAL_OPERATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Adres.
        /// </summary>
        public static string ANIMAL_OUT_ADDRESS {
            get {
                return ResourceManager.GetString("ANIMAL_OUT_ADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Status w czasie zgłoszenia.
        /// </summary>
        public static string ANIMAL_OUT_PERIOD_APPLY {
            get {
                return ResourceManager.GetString("ANIMAL_OUT_PERIOD_APPLY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Osoba po otrzymaniu.
        /// </summary>
        public static string ANIMAL_OUT_PERSON {
            get {
                return ResourceManager.GetString("ANIMAL_OUT_PERSON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Adnotacje przy wydaniu.
        /// </summary>
        public static string ANIMAL_OUT_REMARKS {
            get {
                return ResourceManager.GetString("ANIMAL_OUT_REMARKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sposób zakończenia.
        /// </summary>
        public static string ANIMAL_OUT_TYPE {
            get {
                return ResourceManager.GetString("ANIMAL_OUT_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do W wieku.
        /// </summary>
        public static string ANIMAL_OUTPUT_AGE {
            get {
                return ResourceManager.GetString("ANIMAL_OUTPUT_AGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do L.P..
        /// </summary>
        public static string ANIMAL_OUTPUT_NO {
            get {
                return ResourceManager.GetString("ANIMAL_OUTPUT_NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Liczba dni w schronisku.
        /// </summary>
        public static string ANIMAL_PERIOD {
            get {
                return ResourceManager.GetString("ANIMAL_PERIOD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kwarantanna.
        /// </summary>
        public static string ANIMAL_QUARANTINE {
            get {
                return ResourceManager.GetString("ANIMAL_QUARANTINE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rasa.
        /// </summary>
        public static string ANIMAL_RACE {
            get {
                return ResourceManager.GetString("ANIMAL_RACE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Powiat.
        /// </summary>
        public static string ANIMAL_REGION {
            get {
                return ResourceManager.GetString("ANIMAL_REGION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Adnotacje.
        /// </summary>
        public static string ANIMAL_REMARKS {
            get {
                return ResourceManager.GetString("ANIMAL_REMARKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Raporty.
        /// </summary>
        public static string ANIMAL_REPORTS {
            get {
                return ResourceManager.GetString("ANIMAL_REPORTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Płeć.
        /// </summary>
        public static string ANIMAL_SEX {
            get {
                return ResourceManager.GetString("ANIMAL_SEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wielkość.
        /// </summary>
        public static string ANIMAL_SIZE {
            get {
                return ResourceManager.GetString("ANIMAL_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Status.
        /// </summary>
        public static string ANIMAL_STATUS {
            get {
                return ResourceManager.GetString("ANIMAL_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Waga.
        /// </summary>
        public static string ANIMAL_WEIGHT {
            get {
                return ResourceManager.GetString("ANIMAL_WEIGHT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wystąpił błąd podczas próby połączenia urządzenia..
        /// </summary>
        public static string APP_BARCODE_READER_CONNECT_ERROR {
            get {
                return ResourceManager.GetString("APP_BARCODE_READER_CONNECT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie udało się połączyć z urządzeniem. Spróbuj ponownie ..
        /// </summary>
        public static string APP_BARCODE_READER_CONNECT_ERROR_TOOLTIP {
            get {
                return ResourceManager.GetString("APP_BARCODE_READER_CONNECT_ERROR_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do UWAGA! Wielkie litery!.
        /// </summary>
        public static string APP_CAPSLOCK {
            get {
                return ResourceManager.GetString("APP_CAPSLOCK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wersja demonstracyjna.
        /// </summary>
        public static string APP_DEMO {
            get {
                return ResourceManager.GetString("APP_DEMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Demonstracja zakończona. Aby uruchomić ponownie wymagany jest restart programu..
        /// </summary>
        public static string APP_DEMO_ENDED {
            get {
                return ResourceManager.GetString("APP_DEMO_ENDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Demo Completed. Before run again is required restart program..
        /// </summary>
        public static string APP_DEMO_ENDING {
            get {
                return ResourceManager.GetString("APP_DEMO_ENDING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Błąd.
        /// </summary>
        public static string APP_ERROR {
            get {
                return ResourceManager.GetString("APP_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wystąpił błąd podczas próby połączenia urządzenia..
        /// </summary>
        public static string APP_FISCAL_PRINTER_CONNECT_ERROR {
            get {
                return ResourceManager.GetString("APP_FISCAL_PRINTER_CONNECT_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie udało się połączyć z urządzeniem. Spróbuj ponownie ..
        /// </summary>
        public static string APP_FISCAL_PRINTER_CONNECT_ERROR_TOOLTIP {
            get {
                return ResourceManager.GetString("APP_FISCAL_PRINTER_CONNECT_ERROR_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Uruchomienie pomocy nie powiodło się. Przyczyną może być, brak dostępu do pliku..
        /// </summary>
        public static string APP_HELP_ERROR {
            get {
                return ResourceManager.GetString("APP_HELP_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Login.
        /// </summary>
        public static string APP_LOGIN {
            get {
                return ResourceManager.GetString("APP_LOGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Podano puste hasło..
        /// </summary>
        public static string APP_LOGIN_EMPTY_PWD {
            get {
                return ResourceManager.GetString("APP_LOGIN_EMPTY_PWD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Podano pusty symbol..
        /// </summary>
        public static string APP_LOGIN_EMPTY_SYMBOL {
            get {
                return ResourceManager.GetString("APP_LOGIN_EMPTY_SYMBOL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Podano nieprawidłowy symbol lub hasło..
        /// </summary>
        public static string APP_LOGIN_INVALID_SYMBOL_OR_PWD {
            get {
                return ResourceManager.GetString("APP_LOGIN_INVALID_SYMBOL_OR_PWD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zamów nowy program.
        /// </summary>
        public static string APP_ORDER_PROGRAM {
            get {
                return ResourceManager.GetString("APP_ORDER_PROGRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyślij zapytanie (przez Skype, mail lub telefonicznie) o dostęp do modułów programu niedostępnych w obecnej konfiguracji. Pamiętaj, aby podać symbol obecnej konfiguracji programu..
        /// </summary>
        public static string APP_ORDER_TOOLTIP {
            get {
                return ResourceManager.GetString("APP_ORDER_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zamów aktualizacje.
        /// </summary>
        public static string APP_ORDER_UPDATES {
            get {
                return ResourceManager.GetString("APP_ORDER_UPDATES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Hasło.
        /// </summary>
        public static string APP_PASSWORD {
            get {
                return ResourceManager.GetString("APP_PASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Uruchom aktualizatora.
        /// </summary>
        public static string APP_RUN_UPDATE {
            get {
                return ResourceManager.GetString("APP_RUN_UPDATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Aktualizacja została zainstalowana. Czy wyświetlić listę zmian?.
        /// </summary>
        public static string APP_SHOW_CHANGELOG {
            get {
                return ResourceManager.GetString("APP_SHOW_CHANGELOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Tworzenie kopii bezpieczeństwa....
        /// </summary>
        public static string APP_SPLASH_BACKUP {
            get {
                return ResourceManager.GetString("APP_SPLASH_BACKUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wczytywanie konfiguracji....
        /// </summary>
        public static string APP_SPLASH_CONFIGURATION {
            get {
                return ResourceManager.GetString("APP_SPLASH_CONFIGURATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sprawdzanie baz danych....
        /// </summary>
        public static string APP_SPLASH_DATABASE {
            get {
                return ResourceManager.GetString("APP_SPLASH_DATABASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zamykanie....
        /// </summary>
        public static string APP_SPLASH_ENDING {
            get {
                return ResourceManager.GetString("APP_SPLASH_ENDING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sprawdzanie licencji....
        /// </summary>
        public static string APP_SPLASH_LICENSE {
            get {
                return ResourceManager.GetString("APP_SPLASH_LICENSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rozruch....
        /// </summary>
        public static string APP_SPLASH_RUNNING {
            get {
                return ResourceManager.GetString("APP_SPLASH_RUNNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Uruchamianie....
        /// </summary>
        public static string APP_SPLASH_START {
            get {
                return ResourceManager.GetString("APP_SPLASH_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sprawdzanie dostępności aktualizacji....
        /// </summary>
        public static string APP_SPLASH_UPDATES {
            get {
                return ResourceManager.GetString("APP_SPLASH_UPDATES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zaloguj.
        /// </summary>
        public static string APP_START {
            get {
                return ResourceManager.GetString("APP_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Aktualizacja została zainstalowana.
        ///Uruchom program ponownie..
        /// </summary>
        public static string APP_UPDATE_INSTALLED {
            get {
                return ResourceManager.GetString("APP_UPDATE_INSTALLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Aktualizacje.
        /// </summary>
        public static string APP_UPDATES {
            get {
                return ResourceManager.GetString("APP_UPDATES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Koniec aktualizacji.
        /// </summary>
        public static string APP_UPDATES_ENDED {
            get {
                return ResourceManager.GetString("APP_UPDATES_ENDED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zamykanie okna....
        /// </summary>
        public static string APP_UPDATES_ENDING {
            get {
                return ResourceManager.GetString("APP_UPDATES_ENDING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Numer wersji.
        /// </summary>
        public static string APP_VERSION {
            get {
                return ResourceManager.GetString("APP_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Witaj ponownie!.
        /// </summary>
        public static string APP_WELCOME {
            get {
                return ResourceManager.GetString("APP_WELCOME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Numer konta bankowego.
        /// </summary>
        public static string BANK_ACCOUNT {
            get {
                return ResourceManager.GetString("BANK_ACCOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Powtórz.
        /// </summary>
        public static string CMD_ANIMALS_ADD_AGAIN {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_ADD_AGAIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przyjmij ponownie to zwierzę (jako identyczny egzemplarz), jeżeli zwierzę zostało przyjęte to nie zostanie powtórzone..
        /// </summary>
        public static string CMD_ANIMALS_ADD_AGAIN_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_ADD_AGAIN_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zapisz wynik ankiety.
        /// </summary>
        public static string CMD_ANIMALS_ADD_WALK {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_ADD_WALK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przypisanie wyniku ankiety do wybranego zwierzęcia..
        /// </summary>
        public static string CMD_ANIMALS_ADD_WALK_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_ADD_WALK_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Czynności zbiorcze.
        /// </summary>
        public static string CMD_ANIMALS_BULK_ACTIONS {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_BULK_ACTIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Prezentuja wszystkie czynności, opracją zbiorcze na wielu zwierzętach jednocześnie..
        /// </summary>
        public static string CMD_ANIMALS_BULK_ACTIONS_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_BULK_ACTIONS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Karta zwierzęcia.
        /// </summary>
        public static string CMD_ANIMALS_CARD_PRINT {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_CARD_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuje kartę zwierzęcia..
        /// </summary>
        public static string CMD_ANIMALS_CARD_PRINT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_CARD_PRINT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmiana boksu.
        /// </summary>
        public static string CMD_ANIMALS_CHANGE_BOX {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_CHANGE_BOX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmienia boks dla wybranego zwierzęcia..
        /// </summary>
        public static string CMD_ANIMALS_CHANGE_BOX_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_CHANGE_BOX_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Leczenie.
        /// </summary>
        public static string CMD_ANIMALS_CURE {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_CURE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przedstawia lecznie..
        /// </summary>
        public static string CMD_ANIMALS_CURE_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_CURE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokaż historię leczenia.
        /// </summary>
        public static string CMD_ANIMALS_CURES {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_CURES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń.
        /// </summary>
        public static string CMD_ANIMALS_DELETE {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ostatni.
        /// </summary>
        public static string CMD_ANIMALS_DELETE_LAST {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_DELETE_LAST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuwa ostatnio wpisane i przyjęte zwierzęcie..
        /// </summary>
        public static string CMD_ANIMALS_DELETE_LAST_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_DELETE_LAST_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń wiele.
        /// </summary>
        public static string CMD_ANIMALS_DELETE_MANY {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_DELETE_MANY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuwa rekord / rekordy. Do wyboru wielu rekordów przytrzymaj Ctrl lub Shift..
        /// </summary>
        public static string CMD_ANIMALS_DELETE_MANY_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_DELETE_MANY_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuwa zaznaczony rekord..
        /// </summary>
        public static string CMD_ANIMALS_DELETE_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_DELETE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szczegóły.
        /// </summary>
        public static string CMD_ANIMALS_DETAILS {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_DETAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Podgląd szczegółów zwierzęcia..
        /// </summary>
        public static string CMD_ANIMALS_DETAILS_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_DETAILS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport.
        /// </summary>
        public static string CMD_ANIMALS_EXPORT {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport rejestru zwierząt do pliku CSV..
        /// </summary>
        public static string CMD_ANIMALS_EXPORT_CSV {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_EXPORT_CSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksportuje rejestr zwierząt do pliku CSV..
        /// </summary>
        public static string CMD_ANIMALS_EXPORT_CSV_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_EXPORT_CSV_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Prezentuje opcje eksportu danych..
        /// </summary>
        public static string CMD_ANIMALS_EXPORT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_EXPORT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport rejestru zwierząt do pliku XML lub CSV.
        /// </summary>
        public static string CMD_ANIMALS_EXPORT_XML {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_EXPORT_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksportuje rejestr zwierząt do pliku XML..
        /// </summary>
        public static string CMD_ANIMALS_EXPORT_XML_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_EXPORT_XML_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przyjęcie.
        /// </summary>
        public static string CMD_ANIMALS_INPUT {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_INPUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przyjęcie zwierzęcia do schroniska..
        /// </summary>
        public static string CMD_ANIMALS_INPUT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_INPUT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Badanie.
        /// </summary>
        public static string CMD_ANIMALS_INSPECTION {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_INSPECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Prezentuja badania..
        /// </summary>
        public static string CMD_ANIMALS_INSPECTION_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_INSPECTION_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmiana znaku graficznego.
        /// </summary>
        public static string CMD_ANIMALS_MARK {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_MARK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmienia znak graficzny zwierzęcia..
        /// </summary>
        public static string CMD_ANIMALS_MARK_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_MARK_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wydanie.
        /// </summary>
        public static string CMD_ANIMALS_OUTPUT {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_OUTPUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Opcje wydania zwierzęcia ze schroniska..
        /// </summary>
        public static string CMD_ANIMALS_OUTPUT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_OUTPUT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj karty.
        /// </summary>
        public static string CMD_ANIMALS_PRINT {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuje karty zwierzecia.
        ///Aby wydrukować karty kilku zwierząt należy wybrać je przytrzymując Ctrl lub Shift..
        /// </summary>
        public static string CMD_ANIMALS_PRINT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_PRINT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wycofaj skreślenie.
        /// </summary>
        public static string CMD_ANIMALS_REVERT_REMOVE {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_REVERT_REMOVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wycofuje skreślenie zwierzęcia..
        /// </summary>
        public static string CMD_ANIMALS_REVERT_REMOVE_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_REVERT_REMOVE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szczepienie.
        /// </summary>
        public static string CMD_ANIMALS_VACCINATION {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_VACCINATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokaż liste szczepień..
        /// </summary>
        public static string CMD_ANIMALS_VACCINATION_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_VACCINATION_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Historia szczepień.
        /// </summary>
        public static string CMD_ANIMALS_VACINATIONS {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_VACINATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Historia spacerów.
        /// </summary>
        public static string CMD_ANIMALS_WALKS {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_WALKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmiana wyników ankiet..
        /// </summary>
        public static string CMD_ANIMALS_WALKS_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_WALKS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ważenie.
        /// </summary>
        public static string CMD_ANIMALS_WEIGHTING {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_WEIGHTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmienia wagę zwierzęcia..
        /// </summary>
        public static string CMD_ANIMALS_WEIGHTING_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_ANIMALS_WEIGHTING_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dodaj.
        /// </summary>
        public static string CMD_NOTIFICATIONS_ADD {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_ADD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Otwórz okno dodania nowego zgłoszenia lub wystąp o zakwalifikowanie interwencji..
        /// </summary>
        public static string CMD_NOTIFICATIONS_ADD_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_ADD_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Karta zgłoszenia.
        /// </summary>
        public static string CMD_NOTIFICATIONS_CARD_PRINT {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_CARD_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuje kartę zgłoszenia..
        /// </summary>
        public static string CMD_NOTIFICATIONS_CARD_PRINT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_CARD_PRINT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń.
        /// </summary>
        public static string CMD_NOTIFICATIONS_DELETE {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ostatni.
        /// </summary>
        public static string CMD_NOTIFICATIONS_DELETE_LAST {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_DELETE_LAST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuwa ostatnio wpisane zgłoszenie interwenicji..
        /// </summary>
        public static string CMD_NOTIFICATIONS_DELETE_LAST_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_DELETE_LAST_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuwa wybrane zgłoszenie..
        /// </summary>
        public static string CMD_NOTIFICATIONS_DELETE_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_DELETE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szczegóły.
        /// </summary>
        public static string CMD_NOTIFICATIONS_DETAILS {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_DETAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyświetl szczegóły zgłoszenia..
        /// </summary>
        public static string CMD_NOTIFICATIONS_DETAILS_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_DETAILS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport.
        /// </summary>
        public static string CMD_NOTIFICATIONS_EXPORT {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport rejestru zgłoszeń do pliku CSV..
        /// </summary>
        public static string CMD_NOTIFICATIONS_EXPORT_CSV {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_EXPORT_CSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Prezentuje opcje eksportu danych..
        /// </summary>
        public static string CMD_NOTIFICATIONS_EXPORT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_EXPORT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport rejestru zgłoszeń do pliku XML lub CSV.
        /// </summary>
        public static string CMD_NOTIFICATIONS_EXPORT_XML {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_EXPORT_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj.
        /// </summary>
        public static string CMD_NOTIFICATIONS_PRINT {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuje szablon do wydruku pisemnego zgłoszenia interwencji..
        /// </summary>
        public static string CMD_NOTIFICATIONS_PRINT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_NOTIFICATIONS_PRINT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń.
        /// </summary>
        public static string CMD_REPORTS_DELETE {
            get {
                return ResourceManager.GetString("CMD_REPORTS_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuwa zaznaczony szablon lub kilka szablonów przytrzymujac Ctrl lub Shift..
        /// </summary>
        public static string CMD_REPORTS_DELETE_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_REPORTS_DELETE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Edytuj.
        /// </summary>
        public static string CMD_REPORTS_EDIT {
            get {
                return ResourceManager.GetString("CMD_REPORTS_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Otwiera edytor szablonów..
        /// </summary>
        public static string CMD_REPORTS_EDIT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_REPORTS_EDIT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport.
        /// </summary>
        public static string CMD_REPORTS_EXPORT {
            get {
                return ResourceManager.GetString("CMD_REPORTS_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport wybranego szablonu do pliku..
        /// </summary>
        public static string CMD_REPORTS_EXPORT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_REPORTS_EXPORT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wstaw szablon.
        /// </summary>
        public static string CMD_REPORTS_INSERT {
            get {
                return ResourceManager.GetString("CMD_REPORTS_INSERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wstawia wcześniej wyeksportowany plik jako szablon..
        /// </summary>
        public static string CMD_REPORTS_INSERT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_REPORTS_INSERT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj.
        /// </summary>
        public static string CMD_REPORTS_PRINT {
            get {
                return ResourceManager.GetString("CMD_REPORTS_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dowolny wybrany szablon można wydrukować i/lub wyeksportować do pliku wybranego formatu (Word 97- Word 2007, PDF, RTF, HTML)..
        /// </summary>
        public static string CMD_REPORTS_PRINT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_REPORTS_PRINT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj.
        /// </summary>
        public static string CMD_STATISTICTS_PRINT {
            get {
                return ResourceManager.GetString("CMD_STATISTICTS_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuje strony obecnie wyświetlanych statystyk..
        /// </summary>
        public static string CMD_STATISTICTS_PRINT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STATISTICTS_PRINT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szczegóły.
        /// </summary>
        public static string CMD_STORE_DETAILS {
            get {
                return ResourceManager.GetString("CMD_STORE_DETAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szczegóły wybranego artykułu..
        /// </summary>
        public static string CMD_STORE_DETAILS_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_DETAILS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport.
        /// </summary>
        public static string CMD_STORE_EXPORT {
            get {
                return ResourceManager.GetString("CMD_STORE_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport stanu magazynu do pliku CSV..
        /// </summary>
        public static string CMD_STORE_EXPORT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_EXPORT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń.
        /// </summary>
        public static string CMD_STORE_HISTORY_DELETE {
            get {
                return ResourceManager.GetString("CMD_STORE_HISTORY_DELETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuwa zaznaczoną pozycję historii magazynu..
        /// </summary>
        public static string CMD_STORE_HISTORY_DELETE_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_HISTORY_DELETE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport.
        /// </summary>
        public static string CMD_STORE_HISTORY_EXPORT {
            get {
                return ResourceManager.GetString("CMD_STORE_HISTORY_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport historii maagzynowej do pliku CSV..
        /// </summary>
        public static string CMD_STORE_HISTORY_EXPORT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_HISTORY_EXPORT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Podgląd dokumentu.
        /// </summary>
        public static string CMD_STORE_HISTORY_PREVIEW {
            get {
                return ResourceManager.GetString("CMD_STORE_HISTORY_PREVIEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje podgląd zaznaczonego dokumentu..
        /// </summary>
        public static string CMD_STORE_HISTORY_PREVIEW_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_HISTORY_PREVIEW_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj.
        /// </summary>
        public static string CMD_STORE_HISTORY_PRINT {
            get {
                return ResourceManager.GetString("CMD_STORE_HISTORY_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuje zaznaczony dokument..
        /// </summary>
        public static string CMD_STORE_HISTORY_PRINT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_HISTORY_PRINT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przyjęcie.
        /// </summary>
        public static string CMD_STORE_INSERT {
            get {
                return ResourceManager.GetString("CMD_STORE_INSERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Otwiera okno dodawania nowej pozycji na magazyn..
        /// </summary>
        public static string CMD_STORE_INSERT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_INSERT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyczyść znaczniki.
        /// </summary>
        public static string CMD_STORE_INVENTORY_CLEAR_MARKS {
            get {
                return ResourceManager.GetString("CMD_STORE_INVENTORY_CLEAR_MARKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Czyści wszystkie znaczniki inwentaryzacji. Komenda dezaktywna wraz z pojawieniem się posiadanych znaczników inwentaryzacji..
        /// </summary>
        public static string CMD_STORE_INVENTORY_CLEAR_MARKS_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_INVENTORY_CLEAR_MARKS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport.
        /// </summary>
        public static string CMD_STORE_INVENTORY_EXPORT {
            get {
                return ResourceManager.GetString("CMD_STORE_INVENTORY_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksportuje do pliku CSV..
        /// </summary>
        public static string CMD_STORE_INVENTORY_EXPORT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_INVENTORY_EXPORT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Inwentaryzacja.
        /// </summary>
        public static string CMD_STORE_INVENTORY_MARK {
            get {
                return ResourceManager.GetString("CMD_STORE_INVENTORY_MARK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Znacznik inwentaryzacji..
        /// </summary>
        public static string CMD_STORE_INVENTORY_MARK_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_INVENTORY_MARK_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj.
        /// </summary>
        public static string CMD_STORE_INVENTORY_PRINT {
            get {
                return ResourceManager.GetString("CMD_STORE_INVENTORY_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj obecny stan inwentaryzacji..
        /// </summary>
        public static string CMD_STORE_INVENTORY_PRINT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_INVENTORY_PRINT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj.
        /// </summary>
        public static string CMD_STORE_PRINT {
            get {
                return ResourceManager.GetString("CMD_STORE_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj obecny stan magazynu..
        /// </summary>
        public static string CMD_STORE_PRINT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_PRINT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń.
        /// </summary>
        public static string CMD_STORE_REMOVE {
            get {
                return ResourceManager.GetString("CMD_STORE_REMOVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rozchód.
        /// </summary>
        public static string CMD_STORE_REMOVE_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_STORE_REMOVE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dodaj wolonstariusza.
        /// </summary>
        public static string CMD_VOLUNTEERS_ADD {
            get {
                return ResourceManager.GetString("CMD_VOLUNTEERS_ADD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dodaj nowego wolonteriusza.
        /// </summary>
        public static string CMD_VOLUNTEERS_ADD_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_VOLUNTEERS_ADD_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń.
        /// </summary>
        public static string CMD_VOLUNTEERS_DEL {
            get {
                return ResourceManager.GetString("CMD_VOLUNTEERS_DEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń wolonteriusza.
        /// </summary>
        public static string CMD_VOLUNTEERS_DEL_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_VOLUNTEERS_DEL_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmień.
        /// </summary>
        public static string CMD_VOLUNTEERS_EDIT {
            get {
                return ResourceManager.GetString("CMD_VOLUNTEERS_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Edytuj wolonteriusza.
        /// </summary>
        public static string CMD_VOLUNTEERS_EDIT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_VOLUNTEERS_EDIT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Osoba lub Firma.
        /// </summary>
        public static string CUSTOMER {
            get {
                return ResourceManager.GetString("CUSTOMER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zwierzęta.
        /// </summary>
        public static string CUSTOMER_ANIMALS {
            get {
                return ResourceManager.GetString("CUSTOMER_ANIMALS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dane klienta.
        /// </summary>
        public static string CUSTOMER_DATA {
            get {
                return ResourceManager.GetString("CUSTOMER_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do NIP.
        /// </summary>
        public static string CUSTOMER_NIP {
            get {
                return ResourceManager.GetString("CUSTOMER_NIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zgłoszenia.
        /// </summary>
        public static string CUSTOMER_NOTIFICATIONS {
            get {
                return ResourceManager.GetString("CUSTOMER_NOTIFICATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Od.
        /// </summary>
        public static string DATE_IN_FROM {
            get {
                return ResourceManager.GetString("DATE_IN_FROM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Do.
        /// </summary>
        public static string DATE_IN_TO {
            get {
                return ResourceManager.GetString("DATE_IN_TO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Od.
        /// </summary>
        public static string DATE_NOTIFY_FROM {
            get {
                return ResourceManager.GetString("DATE_NOTIFY_FROM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Do.
        /// </summary>
        public static string DATE_NOTIFY_TO {
            get {
                return ResourceManager.GetString("DATE_NOTIFY_TO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Od.
        /// </summary>
        public static string DATE_OUT_FROM {
            get {
                return ResourceManager.GetString("DATE_OUT_FROM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Do.
        /// </summary>
        public static string DATE_OUT_TO {
            get {
                return ResourceManager.GetString("DATE_OUT_TO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Margines dni w schronisku.
        /// </summary>
        public static string DAYS_MARGIN {
            get {
                return ResourceManager.GetString("DAYS_MARGIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Opis.
        /// </summary>
        public static string DESCRIPTION {
            get {
                return ResourceManager.GetString("DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do -brak-.
        /// </summary>
        public static string DOCUMENT_NOT_ATTACHED {
            get {
                return ResourceManager.GetString("DOCUMENT_NOT_ATTACHED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dokument nie został dołączony..
        /// </summary>
        public static string DOCUMENT_NOT_FOUND {
            get {
                return ResourceManager.GetString("DOCUMENT_NOT_FOUND", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data.
        /// </summary>
        public static string EVENTS_DATE {
            get {
                return ResourceManager.GetString("EVENTS_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szczegóły.
        /// </summary>
        public static string EVENTS_DETAILS {
            get {
                return ResourceManager.GetString("EVENTS_DETAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zdarzenie.
        /// </summary>
        public static string EVENTS_TYPE {
            get {
                return ResourceManager.GetString("EVENTS_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Użytkownik.
        /// </summary>
        public static string EVENTS_USER {
            get {
                return ResourceManager.GetString("EVENTS_USER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wpisz lub użyj przycisków z symbolami dla zaawansowanego filtrowania..
        /// </summary>
        public static string FILTER_TEXT_INFO {
            get {
                return ResourceManager.GetString("FILTER_TEXT_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Od:.
        /// </summary>
        public static string FROM_DATE {
            get {
                return ResourceManager.GetString("FROM_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wpis<SPAN SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot; SPAN=&quot;&quot;>przez..
        /// </summary>
        public static string INPUT_BY {
            get {
                return ResourceManager.GetString("INPUT_BY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wpisano.
        /// </summary>
        public static string INPUT_DATE {
            get {
                return ResourceManager.GetString("INPUT_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nr dokumentu.
        /// </summary>
        public static string INVOICE_NO {
            get {
                return ResourceManager.GetString("INVOICE_NO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Adnotacje.
        /// </summary>
        public static string INVOICE_REMARKS {
            get {
                return ResourceManager.GetString("INVOICE_REMARKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Status.
        /// </summary>
        public static string INVOICE_STATUS {
            get {
                return ResourceManager.GetString("INVOICE_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kwota Wystawcy.
        /// </summary>
        public static string INVOICE_TOTAL_AMOUNT {
            get {
                return ResourceManager.GetString("INVOICE_TOTAL_AMOUNT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Typ.
        /// </summary>
        public static string INVOICE_TYPE {
            get {
                return ResourceManager.GetString("INVOICE_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wystawił.
        /// </summary>
        public static string ISSUED_BY {
            get {
                return ResourceManager.GetString("ISSUED_BY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pomoc.
        /// </summary>
        public static string MENU_ABOUT {
            get {
                return ResourceManager.GetString("MENU_ABOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kalkulatory.
        /// </summary>
        public static string MENU_CALCULATORS {
            get {
                return ResourceManager.GetString("MENU_CALCULATORS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Maksymalne opłaty.
        /// </summary>
        public static string MENU_CALCULATORS_MAX_CHARGES {
            get {
                return ResourceManager.GetString("MENU_CALCULATORS_MAX_CHARGES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do RRSO.
        /// </summary>
        public static string MENU_CALCULATORS_RRSO {
            get {
                return ResourceManager.GetString("MENU_CALCULATORS_RRSO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Programy Windows.
        /// </summary>
        public static string MENU_CALCULATORS_WINDOWS {
            get {
                return ResourceManager.GetString("MENU_CALCULATORS_WINDOWS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje okno Programy Windows..
        /// </summary>
        public static string MENU_CALCULATORS_WINDOWS_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_CALCULATORS_WINDOWS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmień hasło.
        /// </summary>
        public static string MENU_CHANGE_PASSWORD {
            get {
                return ResourceManager.GetString("MENU_CHANGE_PASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmień punkt pracy.
        /// </summary>
        public static string MENU_CHANGE_POINT {
            get {
                return ResourceManager.GetString("MENU_CHANGE_POINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zamknij program.
        /// </summary>
        public static string MENU_CLOSE {
            get {
                return ResourceManager.GetString("MENU_CLOSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Baza danych.
        /// </summary>
        public static string MENU_DATABASE {
            get {
                return ResourceManager.GetString("MENU_DATABASE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestr rekordów historycznych zwierząt i zgłoszeń.
        /// </summary>
        public static string MENU_DATABASE_ARCHIVE {
            get {
                return ResourceManager.GetString("MENU_DATABASE_ARCHIVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje archiwum rekordów historycznych.
        /// </summary>
        public static string MENU_DATABASE_ARCHIVE_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_DATABASE_ARCHIVE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kopia bezpieczeństwa bazy danych.
        /// </summary>
        public static string MENU_DATABASE_BACKUP {
            get {
                return ResourceManager.GetString("MENU_DATABASE_BACKUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Tworzy kopię bezpieczeństwa bazy danych w wybranej lokalizacji..
        /// </summary>
        public static string MENU_DATABASE_BACKUP_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_DATABASE_BACKUP_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przebudowa indeksów bazy danych.
        /// </summary>
        public static string MENU_DATABASE_REBUILD_INDEXES {
            get {
                return ResourceManager.GetString("MENU_DATABASE_REBUILD_INDEXES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Automatyczna indeksów bazy danych do optymalnej wydajności komputera..
        /// </summary>
        public static string MENU_DATABASE_REBUILD_INDEXES_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_DATABASE_REBUILD_INDEXES_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Odtwórz bazę danych.
        /// </summary>
        public static string MENU_DATABASE_RECREATE {
            get {
                return ResourceManager.GetString("MENU_DATABASE_RECREATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przywraca bazę danych do stanu początkowego. PODZIAŁANIE DESTRUKCYJNE. Baza zostanie utracona. Potwierdź przywrócenie 2x H123 - na koniec Alt oHO..
        /// </summary>
        public static string MENU_DATABASE_RECREATE_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_DATABASE_RECREATE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wczytaj kopię bezpieczeństwa bazy danych.
        /// </summary>
        public static string MENU_DATABASE_RESTORE {
            get {
                return ResourceManager.GetString("MENU_DATABASE_RESTORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wczytuje z pliku kopię bezpieczeństwa bazy danych. PODZIAŁANIE DESTRUKCYJNE. Baza zostanie utracona. Upewnij się, że chcesz wczytac kopią bazy danych przed tym jak wczytasz..
        /// </summary>
        public static string MENU_DATABASE_RESTORE_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_DATABASE_RESTORE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Urządzenia.
        /// </summary>
        public static string MENU_DEVICES {
            get {
                return ResourceManager.GetString("MENU_DEVICES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Czytnik kodu kreskowego.
        /// </summary>
        public static string MENU_DEVICES_BARCODE_READER {
            get {
                return ResourceManager.GetString("MENU_DEVICES_BARCODE_READER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Połącz z czytnikiem kodu kreskowego..
        /// </summary>
        public static string MENU_DEVICES_BARCODE_READER_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_DEVICES_BARCODE_READER_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukarka fiskalna.
        /// </summary>
        public static string MENU_DEVICES_FISCAL_PRINTER {
            get {
                return ResourceManager.GetString("MENU_DEVICES_FISCAL_PRINTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Połącz z drukarką fiskalną..
        /// </summary>
        public static string MENU_DEVICES_FISCAL_PRINTER_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_DEVICES_FISCAL_PRINTER_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szablony.
        /// </summary>
        public static string MENU_EDITOR {
            get {
                return ResourceManager.GetString("MENU_EDITOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje listę edytora szablonów..
        /// </summary>
        public static string MENU_EDITOR_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_EDITOR_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pomoc.
        /// </summary>
        public static string MENU_HELP {
            get {
                return ResourceManager.GetString("MENU_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Lista zmian programu.
        /// </summary>
        public static string MENU_HELP_CHANGE_LOG {
            get {
                return ResourceManager.GetString("MENU_HELP_CHANGE_LOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Otwiera plik z listą zmian modyfikacji programu..
        /// </summary>
        public static string MENU_HELP_CHANGE_LOG_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_HELP_CHANGE_LOG_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Instalacja programu.
        /// </summary>
        public static string MENU_HELP_INSTALATION {
            get {
                return ResourceManager.GetString("MENU_HELP_INSTALATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Otwiera plik instrukcji instalacji programu..
        /// </summary>
        public static string MENU_HELP_INSTALATION_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_HELP_INSTALATION_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przewodnik krok po kroku.
        /// </summary>
        public static string MENU_HELP_STEP_BY_STEP {
            get {
                return ResourceManager.GetString("MENU_HELP_STEP_BY_STEP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Otwiera plik do wstępnego przewodnika trenowania programu..
        /// </summary>
        public static string MENU_HELP_STEP_BY_STEP_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_HELP_STEP_BY_STEP_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szablony wydruków.
        /// </summary>
        public static string MENU_HELP_TEMPLATES {
            get {
                return ResourceManager.GetString("MENU_HELP_TEMPLATES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Otwiera plik instrukcji aktualizacji szablonów wydruków..
        /// </summary>
        public static string MENU_HELP_TEMPLATES_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_HELP_TEMPLATES_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Instrukcja użytkownika.
        /// </summary>
        public static string MENU_HELP_USER_MANUAL {
            get {
                return ResourceManager.GetString("MENU_HELP_USER_MANUAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Otwiera instrujcję użytkownika programu..
        /// </summary>
        public static string MENU_HELP_USER_MANUAL_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_HELP_USER_MANUAL_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Licencja.
        /// </summary>
        public static string MENU_LICENSE {
            get {
                return ResourceManager.GetString("MENU_LICENSE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyloguj.
        /// </summary>
        public static string MENU_LOGOUT {
            get {
                return ResourceManager.GetString("MENU_LOGOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Brak pozwoleń..
        /// </summary>
        public static string MENU_NO_PERMISSION {
            get {
                return ResourceManager.GetString("MENU_NO_PERMISSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Regulaminy.
        /// </summary>
        public static string MENU_REGULATIONS {
            get {
                return ResourceManager.GetString("MENU_REGULATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przeczytaj ze zrozumieniem przed wprowadzaniem danych..
        /// </summary>
        public static string MENU_REGULATIONS_1 {
            get {
                return ResourceManager.GetString("MENU_REGULATIONS_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestr zwierząt.
        /// </summary>
        public static string MENU_REGULATIONS_2 {
            get {
                return ResourceManager.GetString("MENU_REGULATIONS_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Encyklopedia opiekuna zwierząt i rejestr zwierząt w wersji elektronicznej.
        /// </summary>
        public static string MENU_REGULATIONS_2_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_REGULATIONS_2_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Regulamin adopcji.
        /// </summary>
        public static string MENU_REGULATIONS_3 {
            get {
                return ResourceManager.GetString("MENU_REGULATIONS_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kodeks adopcji.
        /// </summary>
        public static string MENU_REGULATIONS_4 {
            get {
                return ResourceManager.GetString("MENU_REGULATIONS_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Odpowiedzialność właściciela.
        /// </summary>
        public static string MENU_REGULATIONS_5 {
            get {
                return ResourceManager.GetString("MENU_REGULATIONS_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Odpowiedzialność właściciela przez prawem  polskim i europejskim..
        /// </summary>
        public static string MENU_REGULATIONS_5_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_REGULATIONS_5_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Encyklopedia.
        /// </summary>
        public static string MENU_REGULATIONS_6 {
            get {
                return ResourceManager.GetString("MENU_REGULATIONS_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Encyklopedia Opiekuna Zwierząt. Wersja elektroniczna..
        /// </summary>
        public static string MENU_REGULATIONS_6_TOOLTIP {
            get {
                return ResourceManager.GetString("MENU_REGULATIONS_6_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ustawienia.
        /// </summary>
        public static string MENU_TECHNICAL_SETTINGS {
            get {
                return ResourceManager.GetString("MENU_TECHNICAL_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Aktualizacje.
        /// </summary>
        public static string MENU_UPDATES {
            get {
                return ResourceManager.GetString("MENU_UPDATES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rozliczenia.
        /// </summary>
        public static string MODULE_ACCOUNTING {
            get {
                return ResourceManager.GetString("MODULE_ACCOUNTING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Faktury wydane.
        /// </summary>
        public static string MODULE_ACCOUNTING_INVOICES {
            get {
                return ResourceManager.GetString("MODULE_ACCOUNTING_INVOICES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje dostępne rejestry faktur wydanych..
        /// </summary>
        public static string MODULE_ACCOUNTING_INVOICES_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_ACCOUNTING_INVOICES_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje podmenu modułu Rozliczenia..
        /// </summary>
        public static string MODULE_ACCOUNTING_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_ACCOUNTING_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rozliczenia.
        /// </summary>
        public static string MODULE_ACCOUNTING_TOOLTIP1 {
            get {
                return ResourceManager.GetString("MODULE_ACCOUNTING_TOOLTIP1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rozliczenia.
        /// </summary>
        public static string MODULE_ACCOUNTING1 {
            get {
                return ResourceManager.GetString("MODULE_ACCOUNTING1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Karty zwierząt.
        /// </summary>
        public static string MODULE_ANIMAL_DETAILS {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_DETAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje wszystkie zwierzęta umieszczone w rejestrze w postaci rekordów, zawierających szczegółowe informacje..
        /// </summary>
        public static string MODULE_ANIMAL_DETAILS_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_DETAILS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Karty zwierząt.
        /// </summary>
        public static string MODULE_ANIMAL_DETAILS2 {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_DETAILS2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestr obecnych zwierząt.
        /// </summary>
        public static string MODULE_ANIMAL_IN_REGISTRY {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_IN_REGISTRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje wszystkie zwierzęta obecne w rejestrze, oraz zwierzęta wycofane z roboczego rejestru lecz pamiętane w bazie danych..
        /// </summary>
        public static string MODULE_ANIMAL_IN_REGISTRY_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_IN_REGISTRY_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Statystyki przyjęć i wydań zwierząt.
        /// </summary>
        public static string MODULE_ANIMAL_INPUT_OUTPUT_STATISTIC {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_INPUT_OUTPUT_STATISTIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Prezentuje statystyki dotyczące przyjęć i wydań zwierząt..
        /// </summary>
        public static string MODULE_ANIMAL_INPUT_OUTPUT_STATISTIC_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_INPUT_OUTPUT_STATISTIC_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zgłoszenia.
        /// </summary>
        public static string MODULE_ANIMAL_NOTIFICATION {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_NOTIFICATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje rejestr zgłoszeń interwencji przed zakwalifikowaniem..
        /// </summary>
        public static string MODULE_ANIMAL_NOTIFICATION_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_NOTIFICATION_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestr wycofanych zwierząt.
        /// </summary>
        public static string MODULE_ANIMAL_OUT_REGISTRY {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_OUT_REGISTRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje zwierzęta opuszczone w rejestrze z powodu wydania, padnięcia lub skreślenia..
        /// </summary>
        public static string MODULE_ANIMAL_OUT_REGISTRY_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_OUT_REGISTRY_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zwierzęta.
        /// </summary>
        public static string MODULE_ANIMAL_REGISTRY {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_REGISTRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje podmenu modułu Zwierzęta..
        /// </summary>
        public static string MODULE_ANIMAL_REGISTRY_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_REGISTRY_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Statystyki stanów zwierząt w schronisku.
        /// </summary>
        public static string MODULE_ANIMAL_STATE_STATISTIC {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_STATE_STATISTIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje statystyki średnich stanów zwierząt w schronisku w szczegółowych okresach os wybranej aż do wybranego okresu..
        /// </summary>
        public static string MODULE_ANIMAL_STATE_STATISTIC_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_ANIMAL_STATE_STATISTIC_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Konfiguracja.
        /// </summary>
        public static string MODULE_CONFIGURATION {
            get {
                return ResourceManager.GetString("MODULE_CONFIGURATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dane firmy.
        /// </summary>
        public static string MODULE_CONFIGURATION_COMPANY {
            get {
                return ResourceManager.GetString("MODULE_CONFIGURATION_COMPANY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przeglądaj i edytuj dane firmy..
        /// </summary>
        public static string MODULE_CONFIGURATION_COMPANY_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_CONFIGURATION_COMPANY_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Słowniki.
        /// </summary>
        public static string MODULE_CONFIGURATION_DICTIONARIES {
            get {
                return ResourceManager.GetString("MODULE_CONFIGURATION_DICTIONARIES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przeglądaj i edytuj słowniki..
        /// </summary>
        public static string MODULE_CONFIGURATION_DICTIONARIES_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_CONFIGURATION_DICTIONARIES_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pozostałe.
        /// </summary>
        public static string MODULE_CONFIGURATION_OTHERS {
            get {
                return ResourceManager.GetString("MODULE_CONFIGURATION_OTHERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przeglądaj i edytuj pozostałe ustawienia programu..
        /// </summary>
        public static string MODULE_CONFIGURATION_OTHERS_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_CONFIGURATION_OTHERS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Schematy numeracji.
        /// </summary>
        public static string MODULE_CONFIGURATION_SCHEMES {
            get {
                return ResourceManager.GetString("MODULE_CONFIGURATION_SCHEMES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przeglądaj i edytuj schematy numeracji..
        /// </summary>
        public static string MODULE_CONFIGURATION_SCHEMES_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_CONFIGURATION_SCHEMES_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje podmenu modułu Konfiguracja..
        /// </summary>
        public static string MODULE_CONFIGURATION_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_CONFIGURATION_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Klienci.
        /// </summary>
        public static string MODULE_CUSTOMERS {
            get {
                return ResourceManager.GetString("MODULE_CUSTOMERS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestr klientów/kontrahentów.
        /// </summary>
        public static string MODULE_CUSTOMERS_REGISTRY {
            get {
                return ResourceManager.GetString("MODULE_CUSTOMERS_REGISTRY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje rejestr adopterów i klientów..
        /// </summary>
        public static string MODULE_CUSTOMERS_REGISTRY_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_CUSTOMERS_REGISTRY_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje podmenu modułu Klienci..
        /// </summary>
        public static string MODULE_CUSTOMERS_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_CUSTOMERS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wyniki ankiet.
        /// </summary>
        public static string MODULE_NOTIFICATION_DETAILS {
            get {
                return ResourceManager.GetString("MODULE_NOTIFICATION_DETAILS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Prezentuje rejestr wyników ankiet adopterów..
        /// </summary>
        public static string MODULE_NOTIFICATION_DETAILS_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_NOTIFICATION_DETAILS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rozstrzygnięcia z tytułu spraw.
        /// </summary>
        public static string MODULE_OTHERS_STATISTIC {
            get {
                return ResourceManager.GetString("MODULE_OTHERS_STATISTIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Prezentuje wyniki ukończonych spraw w w pozostałych zakresach..
        /// </summary>
        public static string MODULE_OTHERS_STATISTIC_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_OTHERS_STATISTIC_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Harmonogramy.
        /// </summary>
        public static string MODULE_SCHEDULE {
            get {
                return ResourceManager.GetString("MODULE_SCHEDULE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Historia harmonogramy.
        /// </summary>
        public static string MODULE_SCHEDULE_HISTORY {
            get {
                return ResourceManager.GetString("MODULE_SCHEDULE_HISTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje historię harmonogramu pracowników ujętą w poszczególnych miesiącach..
        /// </summary>
        public static string MODULE_SCHEDULE_HISTORY_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_SCHEDULE_HISTORY_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rozkład zajęć pracowników.
        /// </summary>
        public static string MODULE_SCHEDULE_PLANNING {
            get {
                return ResourceManager.GetString("MODULE_SCHEDULE_PLANNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Tworzenie planu rozkładu zajęć pracowników..
        /// </summary>
        public static string MODULE_SCHEDULE_PLANNING_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_SCHEDULE_PLANNING_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje podmenu modułu Harmonogram Pracy..
        /// </summary>
        public static string MODULE_SCHEDULE_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_SCHEDULE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Statystyki.
        /// </summary>
        public static string MODULE_STATISTICS {
            get {
                return ResourceManager.GetString("MODULE_STATISTICS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Opowiadanie zdarzeń.
        /// </summary>
        public static string MODULE_STATISTICS_EVENTS_STORY {
            get {
                return ResourceManager.GetString("MODULE_STATISTICS_EVENTS_STORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Prezentuje zestawienie i rejestr zdarzeń o zwierzętach od chwili przyjęcia do wydania włącznie..
        /// </summary>
        public static string MODULE_STATISTICS_EVENTS_STORY_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_STATISTICS_EVENTS_STORY_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje podmenu modułu Rozliczenia..
        /// </summary>
        public static string MODULE_STATISTICS_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_STATISTICS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sklep/Magazyn.
        /// </summary>
        public static string MODULE_STORE {
            get {
                return ResourceManager.GetString("MODULE_STORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Historia magazynu.
        /// </summary>
        public static string MODULE_STORE_HISTORY {
            get {
                return ResourceManager.GetString("MODULE_STORE_HISTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przeglądaj dostępne dokumnety na magazyn, edytuj i twórz nowe..
        /// </summary>
        public static string MODULE_STORE_HISTORY_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_STORE_HISTORY_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Inwentaryzacja magazynu.
        /// </summary>
        public static string MODULE_STORE_INVENTORY {
            get {
                return ResourceManager.GetString("MODULE_STORE_INVENTORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Liczenie zawartości magazynu i podliczanie różnic..
        /// </summary>
        public static string MODULE_STORE_INVENTORY_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_STORE_INVENTORY_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Stan magazynu.
        /// </summary>
        public static string MODULE_STORE_STATE {
            get {
                return ResourceManager.GetString("MODULE_STORE_STATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Podgląd i edycja rejestru artykułów w magazynie..
        /// </summary>
        public static string MODULE_STORE_STATE_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_STORE_STATE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pokazuje podmenu modułu Sklep/Magazyn.
        /// </summary>
        public static string MODULE_STORE_TOOLTIP {
            get {
                return ResourceManager.GetString("MODULE_STORE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Osoba zgłaszająca.
        /// </summary>
        public static string NOTIFICATION_PERSON {
            get {
                return ResourceManager.GetString("NOTIFICATION_PERSON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Adnotacje.
        /// </summary>
        public static string NOTIFICATION_REMARKS {
            get {
                return ResourceManager.GetString("NOTIFICATION_REMARKS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Typ zgłoszenia.
        /// </summary>
        public static string NOTIFICATION_TYPE {
            get {
                return ResourceManager.GetString("NOTIFICATION_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data zapłaty.
        /// </summary>
        public static string PAYMENT_DATE {
            get {
                return ResourceManager.GetString("PAYMENT_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zapłata.
        /// </summary>
        public static string PAYMENT_FORM {
            get {
                return ResourceManager.GetString("PAYMENT_FORM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Proszę czekać....
        /// </summary>
        public static string PLEASE_WAIT {
            get {
                return ResourceManager.GetString("PLEASE_WAIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ilość.
        /// </summary>
        public static string QUANTITY {
            get {
                return ResourceManager.GetString("QUANTITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Osoba przyjmujaca.
        /// </summary>
        public static string REGISTER_BY {
            get {
                return ResourceManager.GetString("REGISTER_BY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data sprzedaży.
        /// </summary>
        public static string SALE_DATE {
            get {
                return ResourceManager.GetString("SALE_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Godziny schroniska.
        /// </summary>
        public static string SHELTER_HOURS {
            get {
                return ResourceManager.GetString("SHELTER_HOURS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Statystyki stanów zwierząt w schronisku.
        /// </summary>
        public static string STATISTICS_ANIMAL_STATE_TITLE {
            get {
                return ResourceManager.GetString("STATISTICS_ANIMAL_STATE_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zwierzęta w okresie.
        /// </summary>
        public static string STATISTICS_QUANTITY1 {
            get {
                return ResourceManager.GetString("STATISTICS_QUANTITY1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zważenia w okresie.
        /// </summary>
        public static string STATISTICS_QUANTITY2 {
            get {
                return ResourceManager.GetString("STATISTICS_QUANTITY2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kwarantanna w okresie.
        /// </summary>
        public static string STATISTICS_QUANTITY3 {
            get {
                return ResourceManager.GetString("STATISTICS_QUANTITY3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Stan kasy.
        /// </summary>
        public static string STATUS_CASHSTATE {
            get {
                return ResourceManager.GetString("STATUS_CASHSTATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wartość obecnych środków w kasie..
        /// </summary>
        public static string STATUS_CASHSTATE_TOOLTIP {
            get {
                return ResourceManager.GetString("STATUS_CASHSTATE_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Niebieski.
        /// </summary>
        public static string STATUS_COLORS_BLUE {
            get {
                return ResourceManager.GetString("STATUS_COLORS_BLUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Szary.
        /// </summary>
        public static string STATUS_COLORS_GRAY {
            get {
                return ResourceManager.GetString("STATUS_COLORS_GRAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Punkt pracy.
        /// </summary>
        public static string STATUS_POINT {
            get {
                return ResourceManager.GetString("STATUS_POINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zarejestrowana.
        /// </summary>
        public static string STATUS_REGISTERED {
            get {
                return ResourceManager.GetString("STATUS_REGISTERED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Użytkownik.
        /// </summary>
        public static string STATUS_USER {
            get {
                return ResourceManager.GetString("STATUS_USER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kategoria.
        /// </summary>
        public static string STORE_CATEGORY {
            get {
                return ResourceManager.GetString("STORE_CATEGORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data.
        /// </summary>
        public static string STORE_DATE {
            get {
                return ResourceManager.GetString("STORE_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Opis.
        /// </summary>
        public static string STORE_DESCRIPTION {
            get {
                return ResourceManager.GetString("STORE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dokument.
        /// </summary>
        public static string STORE_DOC_TYPE {
            get {
                return ResourceManager.GetString("STORE_DOC_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do L.dok.
        /// </summary>
        public static string STORE_EXT_NUMBER {
            get {
                return ResourceManager.GetString("STORE_EXT_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Artykuł.
        /// </summary>
        public static string STORE_NAME {
            get {
                return ResourceManager.GetString("STORE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pozycja/artykuł.
        /// </summary>
        public static string STORE_NAME_DESC {
            get {
                return ResourceManager.GetString("STORE_NAME_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Numer.
        /// </summary>
        public static string STORE_NUMBER {
            get {
                return ResourceManager.GetString("STORE_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Cena.
        /// </summary>
        public static string STORE_PRICE {
            get {
                return ResourceManager.GetString("STORE_PRICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ilość.
        /// </summary>
        public static string STORE_QUANTITY {
            get {
                return ResourceManager.GetString("STORE_QUANTITY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Stan na dzień:.
        /// </summary>
        public static string STORE_STATE_DATE {
            get {
                return ResourceManager.GetString("STORE_STATE_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Status.
        /// </summary>
        public static string STORE_STATUS {
            get {
                return ResourceManager.GetString("STORE_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wartość.
        /// </summary>
        public static string STORE_TOTAL_VALUE {
            get {
                return ResourceManager.GetString("STORE_TOTAL_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Typ dokumentu.
        /// </summary>
        public static string STORE_TYPE {
            get {
                return ResourceManager.GetString("STORE_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Cena.
        /// </summary>
        public static string STORE_VALUE {
            get {
                return ResourceManager.GetString("STORE_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dane podatnika.
        /// </summary>
        public static string TAX_DATA {
            get {
                return ResourceManager.GetString("TAX_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Do:.
        /// </summary>
        public static string TO_DATE {
            get {
                return ResourceManager.GetString("TO_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wartość.
        /// </summary>
        public static string VALUE {
            get {
                return ResourceManager.GetString("VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Czynny podatnik VAT.
        /// </summary>
        public static string VAT_PAYER {
            get {
                return ResourceManager.GetString("VAT_PAYER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dodaj.
        /// </summary>
        public static string CMD_SANITIZATIONS_ADD {
            get {
                return ResourceManager.GetString("CMD_SANITIZATIONS_ADD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestruje dezynfekcję boksu.
        /// </summary>
        public static string CMD_SANITIZATIONS_ADD_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_SANITIZATIONS_ADD_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Edytuj.
        /// </summary>
        public static string CMD_SANITIZATIONS_EDIT {
            get {
                return ResourceManager.GetString("CMD_SANITIZATIONS_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zmienia dane wybranej dezynfekcji.
        /// </summary>
        public static string CMD_SANITIZATIONS_EDIT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_SANITIZATIONS_EDIT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuń.
        /// </summary>
        public static string CMD_SANITIZATIONS_DEL {
            get {
                return ResourceManager.GetString("CMD_SANITIZATIONS_DEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usuwa wybraną dezynfekcję.
        /// </summary>
        public static string CMD_SANITIZATIONS_DEL_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_SANITIZATIONS_DEL_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuj.
        /// </summary>
        public static string CMD_SANITIZATIONS_PRINT {
            get {
                return ResourceManager.GetString("CMD_SANITIZATIONS_PRINT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Drukuje rejestr dezynfekcji boksów.
        /// </summary>
        public static string CMD_SANITIZATIONS_PRINT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_SANITIZATIONS_PRINT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksportuj.
        /// </summary>
        public static string CMD_SANITIZATIONS_EXPORT {
            get {
                return ResourceManager.GetString("CMD_SANITIZATIONS_EXPORT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksportuje rejestr dezynfekcji boksów do pliku CSV.
        /// </summary>
        public static string CMD_SANITIZATIONS_EXPORT_TOOLTIP {
            get {
                return ResourceManager.GetString("CMD_SANITIZATIONS_EXPORT_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Magazyn.
        /// </summary>
        public static string FIELD_STORE_HISTORY_STORE {
            get {
                return ResourceManager.GetString("FIELD_STORE_HISTORY_STORE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kategoria.
        /// </summary>
        public static string FIELD_STORE_HISTORY_CATEGORY {
            get {
                return ResourceManager.GetString("FIELD_STORE_HISTORY_CATEGORY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Status.
        /// </summary>
        public static string FIELD_STORE_HISTORY_STATUS {
            get {
                return ResourceManager.GetString("FIELD_STORE_HISTORY_STATUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Opis.
        /// </summary>
        public static string FIELD_STORE_HISTORY_DESCRIPTION {
            get {
                return ResourceManager.GetString("FIELD_STORE_HISTORY_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Numer.
        /// </summary>
        public static string FIELD_STORE_HISTORY_NUMBER {
            get {
                return ResourceManager.GetString("FIELD_STORE_HISTORY_NUMBER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rodzaj dokumentu.
        /// </summary>
        public static string FIELD_STORE_HISTORY_DOC_TYPE {
            get {
                return ResourceManager.GetString("FIELD_STORE_HISTORY_DOC_TYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Od dnia.
        /// </summary>
        public static string FIELD_STORE_HISTORY_FROM_DATE {
            get {
                return ResourceManager.GetString("FIELD_STORE_HISTORY_FROM_DATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Do dnia.
        /// </summary>
        public static string FIELD_STORE_HISTORY_TO_DATE {
            get {
                return ResourceManager.GetString("FIELD_STORE_HISTORY_TO_DATE", resourceCulture);
            }
        }
    }
}
