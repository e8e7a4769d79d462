// Stand-in console start: plays the host's part. It creates the ASP.NET application host over the
// web root src/, opens the screen given (the list by default), then passes each line of standard
// input to the screen on top and prints the screen after each.
using System;
using System.IO;
using System.Web.Hosting;
using Welririx.UI.Web;

namespace Welririx.Start
{
    public static class Program
    {
        public static int Main(string[] p_sArgs)
        {
            string l_sWebRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "src"));
            AppletShell l_shell = (AppletShell)ApplicationHost.CreateApplicationHost(typeof(AppletShell), "/", l_sWebRoot);
            Console.Write(l_shell.Start(Environment.GetEnvironmentVariable("BILLING_DATA"), p_sArgs));
            string l_sLine;
            while ((l_sLine = Console.ReadLine()) != null)
            {
                if (l_sLine.Trim().Length > 0)
                {
                    Console.WriteLine("> " + l_sLine);
                    Console.Write(l_shell.Execute(l_sLine));
                }
            }
            return 0;
        }
    }
}
