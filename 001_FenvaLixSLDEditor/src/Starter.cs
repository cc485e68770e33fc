/*
 * Entry point. It runs the app only when the first argument is -sldeditor, ignoring case and
 * surrounding spaces, and only in the first process to create the named system semaphore.
 */
using System;
using System.Linq;
using System.Threading;

namespace FenvaLix.SLDEditor
{
    internal class Starter
    {
        [STAThread]
        private static void Main(params string[] args)
        {
            // Example: " -SLDEditor " becomes "-sldeditor" and passes the check.
            string option = (args.FirstOrDefault() ?? string.Empty).ToLower().Trim();
            if (option != "-sldeditor") return;

            using (var semaphore = new Semaphore(1, 2, "calroren.Lorrotix.SLDEditor", out bool createdNew))
            {
                // If the semaphore already existed, another process holds the name, so this
                // process exits without starting the app.
                if (!createdNew)
                {
                    semaphore.Close();
                    return;
                }

                new App().Run();
            }
        }
    }
}
