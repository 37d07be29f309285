namespace DorvoRix
{
    public sealed class WhiteLabelingConfig
    {
        /// <summary>
        /// Created once when the type is first initialized; Instance returns this same object on
        /// every read.
        /// </summary>
        private static readonly WhiteLabelingConfig _instance = new WhiteLabelingConfig();

        public static WhiteLabelingConfig Instance
        {
            get
            {
                return _instance;
            }
        }

        public void Init()
        {
      
        }

        /// <summary>
        /// Returns the same constant text on every read, since no field or setter here can change
        /// it.
        /// </summary>
        public string ImageSufixName
        {
            get
            {
                return "MELTEDOR";
            }
        }
    }
}
