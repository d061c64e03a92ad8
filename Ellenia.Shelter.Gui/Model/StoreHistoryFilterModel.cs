/*
 * Filter for store history. A document number, document type, store and a from/to date range each
 * add a criterion and a CriterionDescription label when set, on top of the base criteria. The
 * number is searched in both the document number and ExternalNo, and the date range is compared in
 * whole days. The constructor runs LoadOperationTypes, which resolves IConfigurationService
 * through ServiceLocator. ClearCriterions returns every field to its unset value, then lets the
 * base class clear its own state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ellenia.Core.Gui.Model;
using Ellenia.Core.Gui.Model.Common;
using Ellenia.Shelter.Gui.Properties;
using Ellenia.Shelter.Services.Model;
using Ellenia.Shelter.Services.Model.Stores;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;

namespace Ellenia.Shelter.Gui.Model
{
	public class StoreHistoryFilterModel : PointFilterModel
	{
		private const int SchemaShift = 1000;

		public StoreHistoryFilterModel()
		{
			LoadOperationTypes();
		}

		private void LoadOperationTypes()
		{
			IConfigurationService configService = ServiceLocator.GetService<IConfigurationService>();
		}

		private string _number;
		/// <summary>
		/// Store history item's number.
		/// </summary>
		public string Number
		{
			get
			{
				return _number;
			}
			set
			{
				SetProperty(ref _number, value, () => Number);
			}
		}

		private int _docType;
		/// <summary>
		/// Store history item's type.
		/// </summary>
		public int DocType
		{
			get
			{
				return _docType;
			}
			set
			{
				SetProperty(ref _docType, value, () => DocType);
			}
		}

		private int _storeId;
		/// <summary>
		/// Store history item's store id.
		/// </summary>
		public int StoreId
		{
			get
			{
				return _storeId;
			}
			set
			{
				SetProperty(ref _storeId, value, () => StoreId);
			}
		}

		public IList<Store> Stores
		{
			get
			{
				return Global.Stores;
			}
		}

		private DateTime? _fromDate;
		/// <summary>
		/// Store history item's date.
		/// </summary>
		public DateTime? FromDate
		{
			get
			{
				return _fromDate;
			}
			set
			{
				SetProperty(ref _fromDate, value, () => FromDate);
			}
		}

		private DateTime? _toDate;
		/// <summary>
		/// Store history item's date.
		/// </summary>
		public DateTime? ToDate
		{
			get
			{
				return _toDate;
			}
			set
			{
				SetProperty(ref _toDate, value, () => ToDate);
			}
		}

		/// <summary>
		/// Builds criteria used to filter items.
		/// </summary>
		/// <returns></returns>
		public override IList<ICriterion> BuildCriterions()
		{
			IList<ICriterion> criterions = base.BuildCriterions();

			// IsNullOrWhiteSpace, so a number made only of spaces counts as no filter.
			if (!string.IsNullOrWhiteSpace(Number))
			{
				// Matches either the document number through DocNumberCriterion or a MultiLike
				// search on ExternalNo, so internal and external numbers are found by one entry.
				criterions.Add(Expression.Or(DocNumberCriterion("Number", Number), Expression.MultiLike("ExternalNo", Number)));
				CriterionDescription += string.Format(Resources.FIELD_STORE_HISTORY_NUMBER + ": {0}", Number);
			}

			// Zero means any document type.
			if (DocType > 0)
			{
				criterions.Add(Expression.Eq("DocType", DocType));
				CriterionDescription += string.Format(Resources.FIELD_STORE_HISTORY_DOC_TYPE + ": {0}", "???");
			}

			// As with the other fields, zero means any store; the label takes the store's
			// Description, or stays empty after the colon if the id is not in Global.Stores.
			if (StoreId > 0)
			{
				criterions.Add(Expression.Eq("IdStore", StoreId));
				CriterionDescription += string.Format(Resources.FIELD_STORE_HISTORY_STORE + ": {0}",
					Stores.Where(x => x.Id == StoreId).Select(x => x.Description).FirstOrDefault());
			}

			if (FromDate.HasValue)
			{
				// The lower bound is inclusive: rows with Date equal to FromDate pass.
				criterions.Add(Expression.Ge("Date", FromDate.Value));
				// ToShortDateString formats with the current culture, so the label follows the
				// user's locale.
				CriterionDescription += string.Format(Resources.FIELD_STORE_HISTORY_FROM_DATE + ": {0}", FromDate.Value.ToShortDateString());
			}

			if (ToDate.HasValue)
			{
				// Makes the end day inclusive: a ToDate at midnight of day D becomes Date <
				// midnight of day D+1, so a row at 23:59 on day D still passes while a plain Le on
				// ToDate would drop it.
				criterions.Add(Expression.Lt("Date", ToDate.Value.AddDays(1)));
				CriterionDescription += string.Format(Resources.FIELD_STORE_HISTORY_TO_DATE + ": {0}", ToDate.Value.ToShortDateString());
			}

			return criterions;
		}

		/// <summary>
		/// Clears all criteria.
		/// </summary>
		public override void ClearCriterions()
		{
			// Each reset value matches a "not set" check in BuildCriterions, so a rebuild after
			// clearing adds only the base criteria.
			StoreId = 0;
			DocType = 0;
			FromDate = null;
			ToDate = null;
			Number = null;
			base.ClearCriterions();
		}
	}
}
