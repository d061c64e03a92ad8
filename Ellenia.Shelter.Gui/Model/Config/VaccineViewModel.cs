using Ellenia.Core.Gui.Model.Base;
using Ellenia.Shelter.Services.Model.Config;

namespace Ellenia.Shelter.Gui.Model.Config
{
	/// <summary>
	/// View model for VACCINES VIEW view.
	/// </summary>
	public class VaccineViewModel : ViewModel
	{
		/// <summary>
		/// Wraps one vaccine as a checkable row; the vaccine must not be null, because Id and
		/// Description read it directly.
		/// </summary>
		public VaccineViewModel(Vaccine vacine, bool isChecked)
		{
			Vaccine = vacine;
			IsChecked = isChecked;
		}

		private Vaccine Vaccine { get; set; }

		/// <summary>
		/// A row identifier.
		/// </summary>
		public int Id
		{
			get
			{
				return Vaccine.Id;
			}
		}

		/// <summary>
		/// A row vacine description.
		/// </summary>
		public string Description
		{
			get
			{
				// The row text is whatever Vaccine.ToString returns.
				return Vaccine.ToString();
			}
		}

		private bool _isChecked;
		/// <summary>
		/// A row is checked status.
		/// </summary>
		public bool IsChecked
		{
			get
			{
				return _isChecked;
			}
			set
			{
				SetProperty(ref _isChecked, value, () => IsChecked);
			}
		}
	}
}
