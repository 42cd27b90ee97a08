namespace ZenvoTia
{
    public class LocalizationClass
    {
        /// <summary>
        /// Empty constructor; the class holds no state yet.
        /// </summary>
        public LocalizationClass()
        {
        }

        static string Language;

        /// <summary>
        /// The languages the game's text comes in.
        /// </summary>
        static public string[] Languages
        {
            get { return NativeFunctions.Get_Languages(); }
        }

        /// <summary>
        /// The language text IDs are shown in; null for none.
        /// </summary>
        static public string CurrentLanguage
        {
            get { return Language; }
            set { Language = value; }
        }
    }
}
