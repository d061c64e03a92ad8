namespace Ellenia.Core.Gui.Properties
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// Texts of Core.Gui, read from Resources.resx.
	/// </summary>
	public class Resources
	{
		private static ResourceManager _resourceManager;

		internal Resources()
		{
		}

		public static ResourceManager ResourceManager
		{
			get { return _resourceManager ?? (_resourceManager = new ResourceManager("Ellenia.Core.Gui.Properties.Resources", typeof(Resources).Assembly)); }
		}

		public static CultureInfo Culture { get; set; }

		public static string APP_HELP_ERROR { get { return ResourceManager.GetString("APP_HELP_ERROR", Culture); } }

		public static string CMD_USERS_BLOCK { get { return ResourceManager.GetString("CMD_USERS_BLOCK", Culture); } }

		public static string CMD_USERS_BLOCK_TOOLTIP { get { return ResourceManager.GetString("CMD_USERS_BLOCK_TOOLTIP", Culture); } }

		public static string MODULE_LIST_EXPORT_MESSAGE { get { return ResourceManager.GetString("MODULE_LIST_EXPORT_MESSAGE", Culture); } }

		public static string MODULE_LIST_EXPORT_ERROR { get { return ResourceManager.GetString("MODULE_LIST_EXPORT_ERROR", Culture); } }
	}
}
