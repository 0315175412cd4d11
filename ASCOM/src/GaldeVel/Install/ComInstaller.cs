/*
 * Registers the containing assembly for COM interop when an installer tool runs this installer,
 * and removes that registration on uninstall. RunInstaller(true) is what lets installer tools find
 * the class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Configuration.Install;
using Microsoft.Win32;

namespace GaldeVel.Install
{
    [RunInstaller(true)]
    public class ComInstaller : Installer
    {
        private const string cstrProgID = "GaldeVel.ASCOM-Standards";
        private const string cstrDescription = "ASCOM-Standards by VelroTro";

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // The base installer steps run first, and COM registration follows only if they
            // succeed.
            base.Install(stateSaver);

            Assembly thisExe = this.GetType().Assembly;

            RegistrationServices regServices = new RegistrationServices();
            // SetCodeBase records the assembly's file location in the registration, so COM can
            // locate the assembly by path. RegisterAssembly returns false when no types were
            // registered, which aborts the install.
            if (regServices.RegisterAssembly(thisExe, AssemblyRegistrationFlags.SetCodeBase) == false)
            {
                throw new InstallException("Failed To Register for COM Interop");
            }

            // NOTE: ASCOM devices are NOT configured here!

        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            try
            {
                // The base uninstall runs before COM unregistration. If it throws, the assembly
                // stays registered.
                base.Uninstall(savedState);
                RegistrationServices regServices = new RegistrationServices();
                if (!regServices.UnregisterAssembly(this.GetType().Assembly))
                {
                    throw new InstallException("Failed To Unregister for COM");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
