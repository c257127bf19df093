using System.Resources;

namespace Scribble.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// The ResourceManager of the resources embedded from Resources.resx.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (null == resourceManager)
                {
                    resourceManager = new ResourceManager("Scribble.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        /// <summary>
        /// The text of the Exit command shown to the user.
        /// </summary>
        internal static string ExitText
        {
            get { return ResourceManager.GetString("ExitText"); }
        }

        /// <summary>
        /// The name of the Exit command.
        /// </summary>
        internal static string ExitName
        {
            get { return ResourceManager.GetString("ExitName"); }
        }
    }
}
