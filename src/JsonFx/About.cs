/*
 * Collects an assembly's identity and descriptive attributes into read-only fields when it is
 * constructed. Fx is built once, for the assembly that contains About itself.
 */
using System;
using System.Reflection;

namespace JsonFx
{
	public sealed class About
	{
		#region Constants

		public static readonly About Fx = new About(typeof(About).Assembly);

		#endregion Constants

		#region Properties

		public readonly Version Version;
		public readonly string FullName;
		public readonly string Name;

		public readonly string Configuration;
		public readonly string Copyright;
		public readonly string Title;
		public readonly string Description;
		public readonly string Company;

		#endregion Properties

		#region Init

		public About(Assembly assembly)
		{
			// FullName, Name and Version come from the assembly and its AssemblyName. Each of the
			// five attribute fields falls back to String.Empty when the attribute is missing, so
			// readers get an empty string rather than null for those fields.
			AssemblyName name = assembly.GetName();

			this.FullName = assembly.FullName;
			this.Version = name.Version;
			this.Name = name.Name;

			// GetCustomAttribute returns null when the attribute is absent, which the ternary
			// below turns into String.Empty. It throws AmbiguousMatchException if the attribute is
			// applied more than once.
			AssemblyCopyrightAttribute copyright = Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute)) as AssemblyCopyrightAttribute;
			this.Copyright = (null == copyright) ? String.Empty : copyright.Copyright;

			AssemblyDescriptionAttribute description = Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute)) as AssemblyDescriptionAttribute;
			this.Description = (null == description) ? String.Empty : description.Description;

			AssemblyTitleAttribute title = Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute)) as AssemblyTitleAttribute;
			this.Title = (null == title) ? String.Empty : title.Title;

			AssemblyCompanyAttribute company = Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute)) as AssemblyCompanyAttribute;
			this.Company = (null == company) ? String.Empty : company.Company;

			AssemblyConfigurationAttribute configuration = Attribute.GetCustomAttribute(assembly, typeof(AssemblyConfigurationAttribute)) as AssemblyConfigurationAttribute;
			this.Configuration = (null == configuration) ? String.Empty : configuration.Configuration;
		}

		#endregion Init
	}
}
