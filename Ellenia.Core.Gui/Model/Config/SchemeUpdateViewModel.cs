using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Config;
using MessageBox = Ellenia.Core.Gui.Model.Base.MessageBox;

namespace Ellenia.Core.Gui.Model.Config
{
	/// <summary>
	/// Base of the dialogs of schemes: the fields every scheme has (name, numbering, whether it is
	/// active and the default of its kind) and its templates, chosen among the .docx files of the
	/// templates folder. The fields are written to the scheme and saved when the dialog is saved,
	/// after the kind's own dialog has written its fields in its OnSaving.
	/// </summary>
	public class SchemeUpdateViewModel<T> : DialogModel<T>, ISchemeUpdateViewModel where T : Scheme
	{
		private bool _duplicate;
		private string _name;
		private NumberingType _numberType;
		private string _numberPrefix;
		private int _numberMinLength;
		private bool _isActive;
		private bool _isDefault;

		public SchemeUpdateViewModel(T item, Window view)
			: base(view)
		{
			Item = item;
			_name = item.Name;
			_numberType = item.NumberType;
			_numberPrefix = item.NumberPrefix;
			_numberMinLength = item.NumberMinLength;
			_isActive = item.IsActive;
			_isDefault = item.IsDefault;
			Templates = AvailableTemplates(item.Templates);
		}

		/// <summary>
		/// The dialog saves a copy of the scheme, which starts as not the default one.
		/// </summary>
		public bool Duplicate
		{
			get { return _duplicate; }
			set
			{
				if (!SetProperty(ref _duplicate, value, () => Duplicate))
					return;
				if (value)
				{
					Name = (Name ?? "") + " - kopia";
					IsDefault = false;
				}
				OnPropertyChanged(() => Title);
			}
		}

		public string Title
		{
			get
			{
				var kind = string.IsNullOrEmpty(Item.TypeDesc) ? "" : " (" + Item.TypeDesc + ")";
				if (Duplicate)
					return "Kopia schematu" + kind;
				return (Item.Id == 0 ? "Nowy schemat" : "Edycja schematu") + kind;
			}
		}

		public string Name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, () => Name); }
		}

		public NumberingType NumberType
		{
			get { return _numberType; }
			set { SetProperty(ref _numberType, value, () => NumberType); }
		}

		public IDictionary<NumberingType, string> NumberTypes
		{
			get { return SchemeNumbering.Names; }
		}

		/// <summary>
		/// Text standing before the numbers of the documents, e.g. "P" in "P 12/2024".
		/// </summary>
		public string NumberPrefix
		{
			get { return _numberPrefix; }
			set { SetProperty(ref _numberPrefix, value, () => NumberPrefix); }
		}

		/// <summary>
		/// Digits the counter of a number has at least, filled with leading zeros (0: as many as it has).
		/// </summary>
		public int NumberMinLength
		{
			get { return _numberMinLength; }
			set { SetProperty(ref _numberMinLength, value, () => NumberMinLength); }
		}

		public bool IsActive
		{
			get { return _isActive; }
			set { SetProperty(ref _isActive, value, () => IsActive); }
		}

		/// <summary>
		/// The scheme the operations of its kind start with; saving it takes the default from the others.
		/// </summary>
		public bool IsDefault
		{
			get { return _isDefault; }
			set { SetProperty(ref _isDefault, value, () => IsDefault); }
		}

		/// <summary>
		/// Every template there is; the ticked ones, with their copies, are the scheme's.
		/// </summary>
		public IList<Template> Templates { get; private set; }

		protected override bool OnValidate(int page)
		{
			Validate(() => Name, x => string.IsNullOrWhiteSpace(x), "Nazwa schematu nie może być pusta");
			Validate(() => NumberMinLength, x => x < 0 || x > 10, "Minimalna długość numeru musi mieścić się w zakresie 0 - 10");
			Validate(() => Templates, x => x.Any(t => t.IsChecked && t.Copies < 1), "Liczba kopii dokumentu musi być większa od zera");
			return base.OnValidate(page);
		}

		protected override bool OnSaving()
		{
			Item.Name = Name.Trim();
			Item.NumberType = NumberType;
			Item.NumberPrefix = NumberPrefix != null ? NumberPrefix.Trim() : null;
			Item.NumberMinLength = NumberMinLength;
			Item.IsActive = IsActive;
			Item.IsDefault = IsDefault;
			Item.Templates = Templates
				.Where(x => x.IsChecked)
				.Select(x => new Template { Name = x.Name, Copies = x.Copies, IsChecked = true })
				.ToList();

			var identity = PrincipalHelper.Identity;
			var companyId = identity != null && identity.Company != null ? identity.Company.Id : 0;
			try
			{
				ServiceLocator.GetService<ISchemeService>().UpdateScheme(Item, Duplicate, companyId, identity != null ? identity.Name : null);
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zapisać schematu.", ex);
				return false;
			}
			return base.OnSaving();
		}

		/// <summary>
		/// The .docx files of the templates folder by name, those of the scheme ticked with their
		/// copies; a template of the scheme whose file is gone is kept on the list.
		/// </summary>
		private static IList<Template> AvailableTemplates(IList<Template> own)
		{
			own = own ?? new List<Template>();
			var files = Directory.GetFiles(Folders.TemplatesPath, "*.docx")
				.Select(Path.GetFileNameWithoutExtension)
				.Where(x => !x.StartsWith("~$"));
			return files
				.Union(own.Select(x => x.Name), StringComparer.OrdinalIgnoreCase)
				.OrderBy(x => x, StringComparer.CurrentCultureIgnoreCase)
				.Select(name =>
				{
					var template = own.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
					return new Template { Name = name, IsChecked = template != null, Copies = template != null ? Math.Max(template.Copies, 1) : 1 };
				})
				.ToList();
		}
	}
}
