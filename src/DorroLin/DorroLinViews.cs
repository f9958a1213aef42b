/*
 * Names of the four screens, equal to the registered controller names.
 */
using System;

namespace DorroLin
{
	public class DorroLinViews
	{
		public const String Main = "main";
		public const String Home = "home";
		public const String Order = "order";
		public const String Contact = "contact";
	}
}
