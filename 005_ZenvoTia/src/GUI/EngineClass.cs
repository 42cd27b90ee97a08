using System;

namespace ZenvoTia.GUI
{
    public class EngineClass
    {
        static String[] EventNames = null;

        /// <summary>
        /// Returns the static array itself, which stays null unless assigned elsewhere; callers
        /// share and may modify it.
        /// </summary>
        static public String[] Events
        {
            get { return EventNames; }
        }

        static String[] AnimationApplicationNames = null;

        static public String[] AnimationApplications
        {
            get { return AnimationApplicationNames; }
        }
    }
}
