using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Gui.Properties;
using Ellenia.Core.Services.Model;
using Ellenia.Shelter.Gui.Helpers;
using Ellenia.Shelter.Gui.Properties;
using System.Windows;
using System.Windows.Controls;
using Ellenia.Core.Gui.Reports;
using System.Xaml;
using Ellenia.Shelter.Services.Model;
using Ellenia.Core.Services.Model.Config;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Shelter.Gui.View;

namespace Ellenia.Shelter.Gui.Model
{
    /// <summary>
    /// Main window operations available to helpers and modules, such as module display, logout and
    /// status text.
    /// </summary>
    public interface IMainWindowModel
    {
        /// <summary>
        /// Menedżer modułów
        /// </summary>
        IModulesViewModel Modules { get; }
        /// <summary>
        /// Wylogowanie użytwkonika
        /// </summary>
        void LogoutUser();
        /// <summary>
        /// Informacja o stanie aplikacji
        /// </summary>
        string StatusInfo { get; set; }

        /// <summary>
        /// Odświeżenie wyświetlanego stanu konta
        /// </summary>
        void RefreshBalance();
    }
}
