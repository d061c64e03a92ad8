using System;
using System.Timers;
using NHibernate;
using System.Configuration;
using System.ServiceModel;
using System.Transactions;
using Ellenia.Core.Services.Model;
using Ellenia.Core.Services.Model.Criteria;
using log4net;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// Base for service managers; derives from MarshalByRefObject so callers in another application
	/// domain reach it through a proxy rather than a copy.
	/// </summary>
	public class BaseManager : MarshalByRefObject
	{
		protected static ILog Logger = LogManager.GetLogger(typeof (BaseManager));

		private ISessionFactory _sessionFactory;
		protected ISessionFactory SessionFactory 
		{
			get 
			{
				if(_sessionFactory == null) 
				{
					_sessionFactory = DbSession.GetSessionFactory();
				}
				return _sessionFactory;
			}
		}
		
		protected string GetConnectionString()
		{
			return new NHibernate.Cfg.Configuration().Properties["connection.connection_string"];
		}

		/// <summary>
		/// Zwraca obiekt służący do pobierania obiektów z bazy danych.
		/// Dzięki temu klient nie jest am uwikłany w szczegóły implementacji.
		/// </summary>
		public IDataViewLoader GetDataLoader(Type type)
		{
			return new DataViewLoader(type, SessionFactory);
		}

		/// <summary>
		/// True only when the entry assembly is named "Core.Services.Host"; false where there is no
		/// managed entry assembly.
		/// </summary>
		protected bool IsServiceMode { get { var entry = System.Reflection.Assembly.GetEntryAssembly(); return entry != null && entry.GetName().Name == "Core.Services.Host"; }}

		protected void Dispose()
		{
			if(_sessionFactory != null)
			{
				_sessionFactory.Close();
			}
		}

		protected void HandleException(Action action, string exceptionMessage)
		{
			HandleException<object>(() =>
			                	{
			                		action();
			                		return null;
			                	}, exceptionMessage);
		}

		/// <summary>
		/// Logs the failure, then rethrows it wrapped in a new Exception carrying the same message,
		/// so callers lose the original exception type and must read InnerException.
		/// </summary>
		protected T HandleException<T>(Func<T> action, string exceptionMessage)
		{
			try
			{
				return action();
			}
			catch(Exception e)
			{
				Logger.Error(exceptionMessage, e);
				throw new Exception(exceptionMessage, e);
			}		
		}

		/// <summary>
		/// Swallows every exception and returns default(T): null for reference types, 0 or false
		/// for value types, so a failure cannot be told apart from a real default result.
		/// </summary>
		protected T TryRun<T>(Func<T> action)
		{
			try
			{
				return action();
			}
			catch (Exception)
			{
				return default(T);
			}
		}
	}
}
