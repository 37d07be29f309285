namespace DorvoRix.Framework.Constants
{
    /// <summary>
    /// Text constants shared by the pages.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>
        /// Put between the messages of the rules a field failed, so each shows on its own line.
        /// </summary>
        public const string ValidationFail = "\n";
    }
}
