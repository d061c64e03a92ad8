/*
 * Maps a Number to one text column of up to 60 characters and back, reading and writing only its
 * RawNumber through NHibernate's string type. A database null gives a null Number, and a null
 * Number is written as null. The type is declared immutable, so the copy, replace and cache
 * methods pass values through unchanged.
 */
using System;
using System.Data;
using System.Data.Common;
using Ellenia.Core.Services.Model;
using NHibernate;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace Ellenia.Core.Services
{
	/// <summary>
	/// Stores a Number in one text column as its RawNumber.
	/// </summary>
	[Serializable]
	public class NumberUserType : IUserType
	{
		public SqlType[] SqlTypes
		{
			get { return new[] { new StringSqlType(60) }; }
		}

		public Type ReturnedType
		{
			get { return typeof(Number); }
		}

		public bool IsMutable
		{
			get { return false; }
		}

		public new bool Equals(object x, object y)
		{
			return object.Equals(x, y);
		}

		public int GetHashCode(object x)
		{
			return x == null ? 0 : x.GetHashCode();
		}

		public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
		{
			var value = NHibernateUtil.String.NullSafeGet(rs, names[0], session) as string;
			return value == null ? null : new Number { RawNumber = value };
		}

		public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
		{
			NHibernateUtil.String.NullSafeSet(cmd, value == null ? null : ((Number)value).RawNumber, index, session);
		}

		/// <summary>
		/// Because IsMutable is false and the same reference is returned, changing RawNumber in
		/// place is not seen as a change; assign a new Number instead.
		/// </summary>
		public object DeepCopy(object value)
		{
			return value;
		}

		public object Replace(object original, object target, object owner)
		{
			return original;
		}

		public object Assemble(object cached, object owner)
		{
			return cached;
		}

		public object Disassemble(object value)
		{
			return value;
		}
	}
}
