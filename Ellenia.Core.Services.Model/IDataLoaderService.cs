/*
 * Hands out a data view loader for the type it is asked for.
 */
using System;

namespace Ellenia.Core.Services.Model
{
	public interface IDataLoaderService
	{
		IDataViewLoader GetDataLoader(Type type);
	}
}
