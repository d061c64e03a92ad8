/*
 * Keeps the list of documents attached to an operation. A document comes from the scanner, at the
 * DPI and quality given in the constructor, or from a chosen file. Remove works on the selected
 * item and is enabled only while one is selected.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using Ellenia.Core.Gui.Model.Base;
using Ellenia.Core.Services.Model.Config;

namespace Ellenia.Core.Gui.Model.Common
{
	/// <summary>
	/// Documents attached to an operation: scanned or read from files.
	/// </summary>
	public class AttachmentsViewModel : ViewModel
	{
		private readonly int _scannerDpi;
		private readonly int _scannerQuality;
		private Document _selectedItem;

		public AttachmentsViewModel(int scannerDpi, int scannerQuality)
		{
			_scannerDpi = scannerDpi;
			_scannerQuality = scannerQuality;
			Items = new ObservableCollection<Document>();
			ScanCommand = new DelegateCommand(OnScan);
			AddFileCommand = new DelegateCommand(OnAddFile);
			// The can-execute state depends on SelectedItem, so the SelectedItem setter must raise
			// RaiseCanExecuteCommand after each change.
			RemoveCommand = new DelegateCommand(() => Items.Remove(SelectedItem), () => SelectedItem != null);
		}

		public ObservableCollection<Document> Items { get; private set; }

		public Document SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				SetProperty(ref _selectedItem, value, () => SelectedItem);
				((DelegateCommand)RemoveCommand).RaiseCanExecuteCommand();
			}
		}

		public ICommand ScanCommand { get; private set; }

		public ICommand AddFileCommand { get; private set; }

		public ICommand RemoveCommand { get; private set; }

		private void OnScan()
		{
			try
			{
				// If scanning fails, only a message is shown and no item is added.
				var data = new Scanner.Scanner().Scan(_scannerDpi, _scannerQuality);
				// The title carries the scan time to the minute, so two scans in the same minute
				// get the same title.
				Items.Add(new Document { Title = string.Format("Skan {0:yyyy-MM-dd HH.mm}", DateTime.Now), Type = "jpg", Data = data });
			}
			catch (Exception ex)
			{
				MessageBox.ShowError("Nie można zeskanować dokumentu", ex);
			}
		}

		private void OnAddFile()
		{
			var dialog = new Microsoft.Win32.OpenFileDialog();
			if (dialog.ShowDialog() == true)
			{
				// The file is read whole into memory. Read errors are not caught here.
				Items.Add(new Document
				{
					Title = Path.GetFileNameWithoutExtension(dialog.FileName),
					Type = Path.GetExtension(dialog.FileName).TrimStart('.').ToLowerInvariant(),
					Data = File.ReadAllBytes(dialog.FileName)
				});
			}
		}
	}
}
