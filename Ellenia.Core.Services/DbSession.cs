using System.Reflection;
using NHibernate;
using NHibernate.Cfg;
using System.Configuration;

namespace Ellenia.Core.Services
{
	public class DbSession
	{
		private static ISessionFactory _sessionFactory;

		/// <summary>
		/// Builds the factory once per process from the mappings assembly named in the
		/// Data.Mappings setting; without locking, concurrent first calls may each build one.
		/// </summary>
		public static ISessionFactory GetSessionFactory()
		{
			if(_sessionFactory == null)
			{
				var mappings = Assembly.Load(ConfigurationManager.AppSettings["Data.Mappings"]);
				var config = new NHibernate.Cfg.Configuration();
				config.AddAssembly(mappings);
				_sessionFactory = config.BuildSessionFactory();
			}
			return _sessionFactory;
		}

		/// <summary>
		/// Closes the factory with its connections; the next call of GetSessionFactory builds it anew.
		/// </summary>
		public static void Reset()
		{
			if (_sessionFactory != null)
				_sessionFactory.Close();
			_sessionFactory = null;
		}
	}
}
