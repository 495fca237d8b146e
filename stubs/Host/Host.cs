// Stand-in for the host program's folders, interfaces, seeds and events.
namespace Saitek
{
    using System;
    using System.IO;

    /// <summary>
    /// The host's folders.
    /// </summary>
    public static class Folders
    {
        /// <summary>
        /// The host's data folder.
        /// </summary>
        public static readonly string GalraZoRoot = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GalraZo");
    }
}

namespace Saitek.Interfaces
{
    using System.Collections.ObjectModel;

    public interface IProfileView
    {
    }

    public interface IApplicationView
    {
    }

    /// <summary>
    /// What the host asks of a device plug-in.
    /// </summary>
    public interface IProfileDevice
    {
        ReadOnlyCollection<IProfileView> Views();

        ReadOnlyCollection<IProfileView> Views(string skinId);

        IApplicationView ApplicationView(string skinId);
    }

    /// <summary>
    /// A plug-in that carries its device's seed.
    /// </summary>
    public interface IControllerDllContainsSeed
    {
        void InstallSeed();
    }
}

namespace Saitek.DeviceSeeds
{
    using System.Collections.Generic;

    /// <summary>
    /// The seeds the plug-ins installed.
    /// </summary>
    public class Seeds
    {
        private readonly List<string> m_seeds = new List<string>();

        public static Seeds Instance { get; } = new Seeds();

        public void AddSeed(string seed)
        {
            m_seeds.Add(seed);
        }
    }
}

namespace Saitek.CustomArgs
{
    /// <summary>
    /// The argument of an event that carries nothing.
    /// </summary>
    public class NoArgs
    {
    }
}

namespace Saitek.ProfileEvents
{
    using System;
    using System.Collections.Generic;
    using Saitek.CustomArgs;

    /// <summary>
    /// One of the host's events.
    /// </summary>
    public class ProfileEvent
    {
        private readonly List<Action<NoArgs>> m_handlers = new List<Action<NoArgs>>();

        public void Register(Action<NoArgs> handler)
        {
            m_handlers.Add(handler);
        }

        public void Unregister(Action<NoArgs> handler)
        {
            m_handlers.Remove(handler);
        }

        /// <summary>
        /// Raised by the host; a handler may unregister while it runs.
        /// </summary>
        public void Raise()
        {
            foreach (Action<NoArgs> handler in m_handlers.ToArray())
            {
                handler(new NoArgs());
            }
        }
    }

    public class Events
    {
        public ProfileEvent LanguageChanged { get; } = new ProfileEvent();

        public ProfileEvent Command_ClearProfile { get; } = new ProfileEvent();
    }

    public static class EventsInstance
    {
        public static Events Events { get; } = new Events();
    }
}
