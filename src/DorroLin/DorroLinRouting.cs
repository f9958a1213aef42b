/*
 * Registers one controller per screen under a short name and makes Main the default route; each
 * route constant, such as main/main, starts with the name of a registered controller.
 */
using System;
using Privovia;

using DorroLin;
using DorroLin.ViewControllers;

namespace DorroLin
{
	public class DorroLinRouting : RoutingTable
	{
		public const String Main = "main/main";
		public const String Home = "home/home";
		public const String Order = "order/order";
		public const String Contact = "contact/contact";
		
		public DorroLinRouting() {
		}

		protected override void Initialize() {
			DefaultRoute = Main;

			AddController ("main", new MainViewController ());
			AddController ("home", new HomeViewController ());
			AddController ("order", new OrderViewController ());
			AddController ("contact", new ContactViewController ());
		}
	}
}
