/*
 * Application class whose start, end, error and session handlers are all empty, so no code runs on
 * those events.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace Share
{
	public class Global : System.Web.HttpApplication
	{
		private void Application_Start(Object sender, EventArgs e)
		{

		}
 
		private void Session_Start(Object sender, EventArgs e)
		{

		}

		private void Application_Error(Object sender, EventArgs e)
		{

		}

		private void Session_End(Object sender, EventArgs e)
		{

		}

		private void Application_End(Object sender, EventArgs e)
		{

		}
	}
}
