/*
 * A node of the permission tree with an id, a name and its children; the two-argument constructor
 * gives an empty child list, and CorePermissions walks Children recursively.
 */
using System;
using System.Collections.Generic;

namespace Ellenia.Core.Services.Model.Security
{
	/// <summary>
	/// Node of the tree of permissions.
	/// </summary>
	[Serializable]
	public class Permission
	{
		public Permission(string id, string name) : this(id, name, new List<Permission>())
		{
		}

		public Permission(string id, string name, List<Permission> children)
		{
			Id = id;
			Name = name;
			Children = children;
		}

		public string Id { get; private set; }

		public string Name { get; private set; }

		public List<Permission> Children { get; private set; }
	}
}
