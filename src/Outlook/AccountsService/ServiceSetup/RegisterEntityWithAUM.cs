/*
 * Joins the command-line arguments into an installation directory, points at the service
 * executable inside it, and registers that executable with the auto-update manager unless it is
 * already registered. The registration carries the executable's file version, a fixed default when
 * that cannot be read, the current culture and a seven-day update period.
 */
using System;
using System.IO;
using System.Diagnostics;
using AUM = Sage.Central.AutoUpdateManager;
using System.Globalization;

namespace AccountsServiceAutoUpdate
{
    class RegisterEntityWithAUM
    {

        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: INSTALLDIR");
                return;
            }
            string installationDir = string.Empty;
            int counter = 0;
            // Rejoining with single spaces rebuilds an unquoted path split by the shell, e.g.
            // C:\Program and Files\App become C:\Program Files\App.
            foreach (string commandLineArg in args)
            {
                if (counter > 0)
                {
                    installationDir += " ";
                }
                installationDir += commandLineArg;
                counter++;
            }

            installationDir = Path.Combine(installationDir, @"sg50svc.exe");

            string fileVersion = "21.00.00.00";//default
            // Any failure reading the version, such as a missing file, is swallowed and the
            // default is kept.
            try
            {
                fileVersion = FileVersionInfo.GetVersionInfo(installationDir).FileVersion;
            }
            catch (Exception)
            {
            }


            AUM.IEntity accountsServiceEntity = new AUM.Entity();
            accountsServiceEntity.Command = AUM.Command.ComponentAutoUpdate;
            accountsServiceEntity.ProductId = "Sage.UK.SBD.Accounts.DataService";

            accountsServiceEntity.Version = fileVersion;
            accountsServiceEntity.KeyFile = installationDir;
            accountsServiceEntity.Culture = CultureInfo.CurrentCulture.ToString();
            accountsServiceEntity.SerialNumber = "";
            accountsServiceEntity.AutoUpdatePeriod = new TimeSpan(7, 0, 0, 0);

            // Checking first means running the tool again does not register a second time.
            if (!AUM.AutoUpdateManager.Instance.IsRegisteredForAutoUpdates(accountsServiceEntity))
            {
                AUM.AutoUpdateManager.Instance.RegisterForAutoUpdates(accountsServiceEntity);
            }
        }
    }
}
