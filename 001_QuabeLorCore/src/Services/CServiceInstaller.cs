/*
 * Base installer for a Windows service whose subclasses supply only the service name and display
 * name. The constructor registers a ServiceInstaller set to start automatically and a process
 * installer running as LocalSystem. After installation it ORs a flag bit into the service's
 * registry Type value and starts the service, and after a rollback it also tries to start it.
 * Start failures are written to the console and not rethrown.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.ServiceProcess;
using Microsoft.Win32;

namespace QuabeLor.Core.Services
{
    [RunInstaller(true)]
    public abstract class CServiceInstaller : Installer
    {
        /// <summary>
        /// Kept as a field so the AfterInstall and AfterRollback handlers can read the service name
        /// after construction.
        /// </summary>
        private ServiceInstaller si;

        #region ABSTRAÇÕES E INICIA

        private NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        public abstract string ServiceName
        { get; }

        public abstract string ServiceDisplayName
        { get; }

        #endregion ABSTRAÇÕES E INICIA

        /// <summary>
        /// The abstract name properties are read here, in the base constructor, before any subclass
        /// constructor body runs, so overrides must not depend on values that body sets.
        /// </summary>
        public CServiceInstaller()
        {
            InitializeComponent();

            ServiceProcessInstaller spi = new ServiceProcessInstaller();
            si = new ServiceInstaller();

            si.ServiceName = ServiceName;
            si.DisplayName = ServiceDisplayName;
            si.StartType = System.ServiceProcess.ServiceStartMode.Automatic;

            this.Installers.Add(si);

            // LocalSystem needs no login, so the user name and password are cleared.
            spi.Account = ServiceAccount.LocalSystem;
            spi.Password = null;
            spi.Username = null;

            this.Installers.Add(spi);

            // Of the handlers wired here, only AfterInstall and AfterRollback do any work.
            this.AfterInstall += new InstallEventHandler(CServiceInstaller_AfterInstall);
            this.AfterRollback += new InstallEventHandler(CServiceInstaller_AfterRollback);
            this.BeforeRollback += new InstallEventHandler(CServiceInstaller_BeforeRollback);
            this.BeforeInstall += new InstallEventHandler(CServiceInstaller_BeforeInstall);
            this.Disposed += new EventHandler(CServiceInstaller_Disposed);
        }

        #region AUX METHODS

        private bool serviceExists(string ServiceName)
        {
            return ServiceController.GetServices().Any(serviceController => serviceController.ServiceName.Equals(ServiceName));
        }

        #endregion AUX METHODS

        #region EVENTOS INSTALLER

        private void CServiceInstaller_Disposed(object sender, EventArgs e)
        {
        }

        private void CServiceInstaller_BeforeInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
        }

        private void CServiceInstaller_BeforeRollback(object sender, System.Configuration.Install.InstallEventArgs e)
        {
        }

        /// <summary>
        /// Tries to start the service by name; if it is missing or fails to start, the exception is
        /// printed and the rollback continues.
        /// </summary>
        private void CServiceInstaller_AfterRollback(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            try
            {
                using (ServiceController sc = new ServiceController(si.ServiceName))
                {
                    sc.Start();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace both the registry change and the automatic start.
        /// </summary>
        protected virtual void CServiceInstaller_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
        {
            // Opens the service's key for writing; if the key is missing it returns null and the
            // registry step is skipped.
            RegistryKey oReg = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + ServiceName, true);
            if (oReg != null)
            {
                if (oReg.GetValue("Type") != null)
                {
                    // ORs in the 256 bit, e.g. an existing 16 becomes 272; the cast assumes a
                    // DWORD value and throws outside the try below otherwise.
                    oReg.SetValue("Type", (int)oReg.GetValue("Type") | 256);
                }
                else oReg.SetValue("Type", 272);
            }
            try
            {
                // Start issues the start request without waiting for the running state; failures
                // are only printed, so the install itself still succeeds.
                using (ServiceController sc = new ServiceController(si.ServiceName))
                {
                    sc.Start();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        #endregion EVENTOS INSTALLER

        #region Designer Code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only on an explicit Dispose and not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion Designer Code
    }
}
