using System;

namespace ZenvoTia.GUI
{
    public class EngineClass
    {
        static String[] EventNames = NativeFunctions.Get_Event_Names();

        /// <summary>
        /// Returns the static array of the engine's event names itself; callers share and may
        /// modify it.
        /// </summary>
        static public String[] Events
        {
            get { return EventNames; }
        }

        static String[] AnimationApplicationNames = NativeFunctions.Get_Animation_Application_Names();

        static public String[] AnimationApplications
        {
            get { return AnimationApplicationNames; }
        }
    }
}
