// Stand-in for the host program's sign-in and access control service (CalroVex.PublicInterfaces.Guardian):
// a plain stand-in, not a rebuilt service. It has one signed-in user whose enabled settings are all
// settings unless a caller takes some away.
using System;
using System.Collections.Generic;

namespace CalroVex.PublicInterfaces.Guardian
{
    /// <summary>The ids of the access settings the plug-in asks about.</summary>
    public static class SettingConstants
    {
        public static readonly Guid CalibrateInstrumentSettingGuid = new Guid("6a0d0001-0000-4000-8000-000000000001");
        public static readonly Guid ModifyRunningMethodSetting = new Guid("6a0d0001-0000-4000-8000-000000000002");
        public static readonly Guid CopyProcedureFromDataFileSetting = new Guid("6a0d0001-0000-4000-8000-000000000003");
        public static readonly Guid ExecuteExperimentsSetting = new Guid("6a0d0001-0000-4000-8000-000000000004");
        public static readonly Guid SetFilePathInExperimentFormSettingGuid = new Guid("6a0d0001-0000-4000-8000-000000000005");
    }

    public interface IGuardianOverrides
    {
        /// <summary>Whether access control is in force.</summary>
        bool Active { get; }
    }

    /// <summary>A signed-in user.</summary>
    public class GuardianUser
    {
        /// <summary>Settings taken away from this user.</summary>
        public HashSet<Guid> Disabled { get; } = new HashSet<Guid>();

        public bool IsEnabled(Guid setting)
        {
            return !Disabled.Contains(setting);
        }
    }

    public class Guardian : IGuardianOverrides
    {
        public bool Active { get; set; }

        public GuardianUser CurrentUser { get; } = new GuardianUser();
    }
}
