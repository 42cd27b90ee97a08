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
    }
}
