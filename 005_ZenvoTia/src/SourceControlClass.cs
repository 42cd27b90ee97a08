namespace ZenvoTia
{
    public class SourceControlClass
    {
        /// <summary>
        /// Empty constructor; the class holds no state yet.
        /// </summary>
        public SourceControlClass()
        {
        }
    }
}
