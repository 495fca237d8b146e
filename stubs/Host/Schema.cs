// Stand-in for the host's stored profiles and its control schema.
namespace Saitek.ProfileControl.StoredProfiles
{
    using System;

    /// <summary>
    /// Keeps a profile's sections, each created empty, and forms a control's command as its name, a
    /// slash and the band or axis number.
    /// </summary>
    public class Profile
    {
        public Profile(int sections)
        {
            ProgrammableSections = new ProgrammableSection[sections];
            for (int index = 0; index < sections; index++)
            {
                ProgrammableSections[index] = new ProgrammableSection();
            }
        }

        public ProgrammableSection[] ProgrammableSections { get; }
    }

    public class ProgrammableSection
    {
        [Flags]
        public enum Flags
        {
            None = 0,
            Toggle = 1,
        }

        public string Assignment { get; set; }

        public Flags SectionFlags { get; set; }
    }
}

namespace SaiNode.Schema.SD
{
    public class ControlProgrammable
    {
        public uint Hid { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The command this control gives on the band.
        /// </summary>
        public string Command(uint band)
        {
            return Name + "/" + band;
        }
    }

    public class ControlButton : ControlProgrammable
    {
        public bool Latched { get; set; }
    }

    public class PersistRole
    {
        public enum EnumRoleType
        {
            eCommand,
            eDirectional,
        }
    }

    public static class Directional
    {
        /// <summary>
        /// The command the control gives along the axis.
        /// </summary>
        public static string GetCommand(ControlProgrammable control, int axis)
        {
            return control.Command((uint)axis);
        }
    }
}
