/*
 * Opens shelter screens and documents from elsewhere in the GUI. The card methods ask the main
 * window's module manager for a card filtered to one id and report missing permission when it
 * returns null. ShowDocument merges an event's stored Word documents with its schema's template
 * names, lets the user choose, then opens a stored document in a report viewer or returns a
 * template's name.
 */
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Reports;
using Ellenia.Core.Gui.Views;
using Ellenia.Core.Gui.Views.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.Model;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Services.Model.Animals;
using Ellenia.Shelter.Services.Model.Events;
using System;
using System.Linq;

namespace Ellenia.Shelter.Gui.Helpers
{
    public class ViewerHelper
    {
        /// <summary>
        /// Wyświetla kartę zwierzaka
        /// </summary>
        /// <param name="idAnimal">Etykieta</param>
        public static void ShowAnimalCard(int idAnimal)
        {
            if (MainWindowModel.Current.Modules.ShowModule<AnimalCardViewModel>(x => x.FilterById(idAnimal)) == null)
                Core.Gui.Model.Base.MessageBox.ShowMessage(Resources.MENU_NO_PERMISSION, true);
        }

        /// <summary>
        /// Wyświetla kartę zdarzenia
        /// </summary>
        /// <param name="idAnimal">Etykieta</param>
        public static void ShowNotificationCard(int idAnimal)
        {
            if (MainWindowModel.Current.Modules.ShowModule<NotificationCardViewModel>(x => x.FilterById(idAnimal)) == null)
                Core.Gui.Model.Base.MessageBox.ShowMessage(Resources.MENU_NO_PERMISSION, true);
        }

        /// <summary>
        /// Pobranie treści dokumentu na podstawie klasy zdarzenia
        /// </summary>
        /// <param name="item">Element zdrzenia dla którego szukane są dokumenty</param>
        /// <returns>Treść zdarzenia</returns>
        public static string ShowDocument(Event item)
        {
            var service = ServiceLocator.GetService<Ellenia.Shelter.Services.Model.IEventsService>();
            // Stored documents keep their own ids as keys; templates are added below under
            // negative keys.
            var doc_names = service.GetEventDocumentNames((int)DocumentType.MS_WORD, item.Id);
            // Dodanie szablonów z zdarzenia
            if (item.Schema != null)
            {
                // Templates get keys -1, -2 and so on in order, skipping names already among the
                // stored documents, so the sign of a key tells the two kinds apart.
                var i = 1;
                foreach (var ti in item.Schema.Templates)
                    if (!doc_names.Values.Contains(ti.Name))
                        doc_names.Add(-i++, ti.Name);
            }
            // Sparwdzenie czy jest co wyświetlić
            if (doc_names.Any())
            {
                // A single entry is used without asking; otherwise the list, sorted by key so
                // templates come first, goes to the selection dialog.
                int idd = doc_names.Count == 1 ? doc_names.Keys.First() : new DocumentsListViewModel().Show(doc_names.OrderBy(x => x.Key).ToDictionary(k => k.Key, v => v.Value));
                // A zero result falls through both branches and the method returns null.
                if (idd > 0)
                {
                    var dc = service.GetEventDocument(idd);
                    //Otworzenie okna wyboru raportu
                    if (dc != null)
                        new ReportViewer().File(dc.Title, dc.Type, dc.Data).Show(false, true);
                    else
                        Core.Gui.Model.Base.MessageBox.ShowMessage(Resources.DOCUMENT_NOT_FOUND);
                }
                else if(idd < 0)
                {
                    // A chosen template is not opened here; only its name goes back to the caller.
                    return doc_names[idd];
                }
            }
            else
                Core.Gui.Model.Base.MessageBox.ShowMessage(Resources.DOCUMENT_NOT_ATTACHED);
            return null;
        }
    }
}
