/*
 * Extends License with a check that sets the licence's program name and compares the running
 * version with the last version its update subscription covers, throwing LicenceException when the
 * running version is too new.
 */
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Services.Model;
using System;

namespace Ellenia.Shelter.Gui.Helpers
{
    public static class LicenseExtensions
    {
        /// <summary>
        /// Ustawia tryb klucza licencyjnego na schronisko, weryfikuje datę subskrypcji
        /// </summary>
        public static void VerifyVersion(this License license, Version version)
        {
            license.ProgramName = "schronisko_net";
            Version nrv = null;
            // Thresholds are tested from earliest to latest, so the first one the end date falls
            // before picks the cutoff; an end date past the last threshold leaves nrv null and no
            // version is rejected.
            if (license.UpdatesTo < new DateTime(2018, 7, 1))
                nrv = new Version("3.0.4.1000");
            else if (license.UpdatesTo < new DateTime(2022, 9, 1))
                nrv = new Version("3.0.6.1000");
            else if (license.UpdatesTo < new DateTime(2023, 2, 1))
                nrv = new Version("3.0.7.1000");
            else if (license.UpdatesTo < new DateTime(2024, 2, 1))
                nrv = new Version("3.1.0.1000");
            else if (license.UpdatesTo < new DateTime(2024, 6, 1))
                nrv = new Version("3.1.1.1000");

            // The cutoff is the first version not covered, so an equal version also throws; the
            // message shows it with three components via ToString(3).
            if(nrv != null && version >= nrv)
                throw new LicenceException("Klucz licencyjny niezgodny z wesją programu.", String.Format("Używasz wersji programu, która jest niezgodna z twoim kluczem licencyjnym. Aby rozwiązać problem zainstaluj program w wersji: {0}. Możesz ją pobrać ze strony: http://www.vendor.example/schronisko.html \n\nJeśli chcesz używać najnowszych wersji programu musisz wykupić pakiet aktualizacji programu.", nrv.ToString(3)));
        }
    }
}
