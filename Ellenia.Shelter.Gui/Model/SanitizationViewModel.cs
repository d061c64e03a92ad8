/*
 * Filters and lists sanitization records. SanitizationsFilterModel holds the filter fields; for
 * each field that is set, it adds a query criterion and appends readable text to
 * CriterionDescription, and the print command passes that text into the report.
 * SanitizationsViewModel loads records sorted by date into a virtualizing collection. It opens
 * SanitizationUpdateViewModel for adding or editing and deletes after a confirmation. The list is
 * refreshed only when the dialog or the question is confirmed. Print and export both work from the
 * current Items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ellenia.Core.Gui.Collections;
using Ellenia.Core.Gui.Extensions;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using Ellenia.Core.Service.Model;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Core.Gui.Reports;
using Ellenia.Shelter.Gui.Reports;
using Ellenia.Shelter.Gui.View;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Config;
using Ellenia.Shelter.Services.Model.Sanitizations;
using Expression = Ellenia.Core.Services.Model.Criteria.Expression;

namespace Ellenia.Shelter.Gui.Model
{
    public class SanitizationsFilterModel : PointFilterModel
    {
        private DateTime? _fromDate;
        private DateTime? _toDate;        
        /// <summary>
        /// A box or user id of zero or below means no filter on that field; ClearCriterions sets
        /// -1.
        /// </summary>
        private int _idBox;
        private int _idUser;
        private string _remarks;
              
        public SanitizationsFilterModel()
        {            
            CleaningProducts = new MultiCheckViewModel(Global.CleaningProducts.Select(x => new Tuple<int, string, string>(x.Id, x.Description, x.Description)).ToList(), string.Empty);
        }        
        
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { SetProperty(ref _fromDate, value, () => FromDate); }
        }
        
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { SetProperty(ref _toDate, value, () => ToDate); }
        }
        
        /// <summary>
        /// The shared lists are wrapped by WithEmpty for the filter combo boxes, unlike the edit
        /// dialog, which binds them directly.
        /// </summary>
        public IList<Box> Boxes
        {
            get { return Global.Boxes.WithEmpty(); }
        }

        public int IdBox
        {
            get { return _idBox; }
            set { SetProperty(ref _idBox, value, () => IdBox); }
        }

        public IList<Core.Services.Model.User> Users
        {
          	get { return Global.Users.WithEmpty(); }
        }

        public int IdUser
        {
            get { return _idUser; }
            set { SetProperty(ref _idUser, value, () => IdUser); }
        }

        public MultiCheckViewModel CleaningProducts { get; set; }

        public string Remarks
        {
            get { return _remarks; }
            set { SetProperty(ref _remarks, value, () => Remarks); }
        }
        
        /// <summary>
        /// Starts from the base criteria and adds one per set field, each also appended to
        /// CriterionDescription; FromDate is inclusive through Ge.
        /// </summary>
        public override IList<ICriterion> BuildCriterions()
        {
            var result = base.BuildCriterions();

            if (FromDate.HasValue)
            {
                result.Add(Expression.Ge("Date", FromDate.Value));
                CriterionDescription += "Data od: " + FromDate.Value.ToShortDateString();
            }

            if (ToDate.HasValue)
            {
                // ToDate is shifted by one day and compared with Lt, so for a ToDate at midnight
                // of day D every record on D, at any time, still matches, while the next midnight
                // is excluded.
                result.Add(Expression.Lt("Date", ToDate.Value.AddDays(1)));
                CriterionDescription += "Data do: " + ToDate.Value.ToShortDateString();
            }            
                        
            if (IdBox > 0)
            {
                result.Add(Expression.Eq("IdBox", IdBox));
                // The box object itself is formatted into the text; if no box has this id,
                // FirstOrDefault gives null and string.Format writes nothing in its place.
                CriterionDescription += string.Format("  Boks: {0}", Boxes.FirstOrDefault(x => x.Id == IdBox));
            }            

            if (CleaningProducts.SelectedItems.Any())
            {
                // Each ticked id is wrapped in semicolons and the pieces are joined with "|":
                // ticking ids 3 and 7 gives ";3;|;7;".
                result.Add(Expression.MultiLike("CleaningProducts", string.Join("|", CleaningProducts.SelectedItems.Select(x => string.Format(";{0};", x.Id)))));
                CriterionDescription += "  Środki czystości: " + String.Join(", ", CleaningProducts.SelectedItems.Select(x => x.Description));
            }                   

            if (IdUser > 0)
            {
                result.Add(Expression.Eq("IdUser", IdUser));
                // When no user has this id, ?. yields null and only the label is appended.
                CriterionDescription += "  Wykonał: " + Users.FirstOrDefault(x => x.Id == IdUser)?.Name;
            }

            if (!String.IsNullOrEmpty(Remarks))
            {
                result.Add(Expression.MultiLike("Remarks", Remarks));
                CriterionDescription += "  Uwagi: " + Remarks;
            }

            return result;
        }

        /// <summary>
        /// Resets each field this class adds; the null-conditional skips a missing selection list.
        /// The base then clears its own fields.
        /// </summary>
        public override void ClearCriterions()
        {
            FromDate = null;
            ToDate = null;
            Remarks = null;
            IdBox = -1;
            IdUser = -1;
            CleaningProducts.SelectedItems?.Clear();
            base.ClearCriterions();
        }        
    }

    public class SanitizationsViewModel : FilteredListViewModel<SanitizationsFilterModel, SanitizationView>
    {
        #region Pola prywatne

        private ISanitizationService _sanitizationService;

        #endregion

        #region Inicjalizacja

        /// <summary>
        /// BuildItems and the delete handler both dereference this field, so it is assigned ahead
        /// of the base initialization.
        /// </summary>
        protected override void OnInitialize()
        {
            _sanitizationService = ServiceLocator.GetService<ISanitizationService>();            
            base.OnInitialize();
        }

        protected override IList<ModuleCommand> BuildCommands(IModuleCommandBuilder mcBuilder)
        {
            // Edit and delete are enabled only while a row is selected, print and export only
            // while the list has items; each command also carries a string code, an icon and a
            // shortcut key.
            return mcBuilder.AddNewCommand(new DelegateCommand(OnAddNewSanitization), Resources.CMD_SANITIZATIONS_ADD, Resources.CMD_SANITIZATIONS_ADD_TOOLTIP, "401", "add.png", System.Windows.Input.Key.Insert)
                            .AddNewCommand(new DelegateCommand(OnUpdateSanitization, IsSelectedItem), Resources.CMD_SANITIZATIONS_EDIT, Resources.CMD_SANITIZATIONS_EDIT_TOOLTIP, "402", "edit.png", System.Windows.Input.Key.Return)
                            .AddNewCommand(new DelegateCommand(OnDeleteSanitization, IsSelectedItem), Resources.CMD_SANITIZATIONS_DEL, Resources.CMD_SANITIZATIONS_DEL_TOOLTIP, "403", "delete.png", System.Windows.Input.Key.Delete)
                            .AddNewCommand(new DelegateCommand(OnPrint, ContainsItems), Resources.CMD_SANITIZATIONS_PRINT, Resources.CMD_SANITIZATIONS_PRINT_TOOLTIP, "404", "print.png", System.Windows.Input.Key.F5)
                            .AddNewCommand(new DelegateCommand(OnExport, ContainsItems), Resources.CMD_SANITIZATIONS_EXPORT, Resources.CMD_SANITIZATIONS_EXPORT_TOOLTIP, "405", "export.png", System.Windows.Input.Key.F8)
                            .ToList();
        }


        /// <summary>
        /// The loader is created for SanitizationView rows and sorted ascending by Date, then
        /// wrapped in the VirtualizingCollection the list binds to.
        /// </summary>
        protected override IList<SanitizationView> BuildItems()
        {
            var dataLoader = _sanitizationService.GetDataLoader(typeof(SanitizationView));
            dataLoader.SetSort(Order.Asc("Date"));
                    
            return new VirtualizingCollection<SanitizationView>(dataLoader, 100);            
        }

        #endregion

        #region DialogUpdateModel

        /// <summary>
        /// A cancelled dialog returns false and leaves the list as it is; the edit handler below
        /// follows the same rule.
        /// </summary>
        private void OnAddNewSanitization()
        {
            var model = new SanitizationUpdateViewModel();
            if (model.Show())
                this.RefreshItems();
        }


        private void OnUpdateSanitization()
        {
            var model = new SanitizationUpdateViewModel();
            if (model.Show(this.SelectedItem))
                this.RefreshItems();
        }


        /// <summary>
        /// The record is deleted only after the user answers yes, and the current user name goes
        /// with the call.
        /// </summary>
        private void OnDeleteSanitization()
        {
            if (MessageBox.ShowQuestion("Czy chcesz usunąć wybrane zadanie?"))
            {
                _sanitizationService.Delete(SelectedItem.Id, PrincipalHelper.Identity.Name);
                this.RefreshItems();
            }
        }

        /// <summary>
        /// After the user confirms, the report is built as a table from all current Items through
        /// SanitizationViewCodes, together with the filter's description, and is given its title.
        /// </summary>
        public void OnPrint()
        {
            ReportViewer.DoPrintout("Czy na pewno chcesz wydrukować rejestr dezynfekcji boksów?",
                (viewer) => viewer.AddTableCodes(new SanitizationViewCodes().GetTableCodes(Items), Filter.CriterionDescription).Generate("Dezynfekcje boksów"));                            
        }

        /// <summary>
        /// Export passes only a title to the base DoExport.
        /// </summary>
        public void OnExport()
        {
            DoExport("Dezynfekcje boksów");
        }

        #endregion
    }
}
