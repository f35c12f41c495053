/*
 * Loads the core, staff and notify business-logic assemblies by name at construction and exposes
 * them as read-only fields, so construction throws if any of them cannot be found. GetTypes is a
 * virtual hook that returns null here, so callers get types only from a subclass that overrides
 * it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gardaria.Employee.BL.Management.Base
{
	public class AssemblyResolver
	{
		public const string InterfacePrefix = "I";
		public const string AssemblyCoreConst = "Gardaria.Employee.BL";
		public const string AssemblyStaffConst = "Gardaria.Employee.Staff.BL";
		public const string AssemblyNotifyConst = "Gardaria.Employee.Notify.BL";

		public readonly Assembly AssemblyCore;
		public readonly Assembly AssemblyStaff;
		public readonly Assembly AssemblyNotify;

		public AssemblyResolver()
		{
			AssemblyCore = Assembly.Load(AssemblyCoreConst);
			AssemblyStaff = Assembly.Load(AssemblyStaffConst);
			AssemblyNotify = Assembly.Load(AssemblyNotifyConst);
		}

		public virtual List<Type> GetTypes(Assembly assembly)
		{
			return null;
		}
	}
}
