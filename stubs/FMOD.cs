// Stand-in for FMOD Studio's Unity integration (FMODUnity, FMOD.Studio), which cannot be had here and
// has no audio device to play on: an event instance keeps its path, and start() records that it started.
using System;
using System.Collections.Generic;

namespace FMODUnity
{
    public class EventRefAttribute : Attribute
    {
    }

    public static class RuntimeManager
    {
        public static FMOD.Studio.EventInstance CreateInstance(string path) => new FMOD.Studio.EventInstance(path);
    }
}

namespace FMOD.Studio
{
    public struct EventInstance
    {
        /// <summary>
        /// The paths of the events started, in order, for the host to print and clear.
        /// </summary>
        public static readonly List<string> Started = new();
        private readonly string _path;

        public EventInstance(string path) => _path = path;

        public void start() => Started.Add(_path);

        public void release()
        {
        }
    }
}
