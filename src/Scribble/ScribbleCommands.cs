/*
 * Lazily builds one shared routed UI command for exiting the application, with its text and name
 * taken from resources and Ctrl+Q added as its input gesture. The getter creates the command under
 * a lock on a private object, so every caller gets the same instance with the gesture added only
 * once.
 */
using System;
using System.Windows.Input;
using Scribble.Properties;

namespace Scribble
{
    /// <summary>
    /// Custom commands of the Scribble Application.
    /// </summary>
    public static class ScribbleCommands
    {
        #region Properties

        /// <summary>
        /// Exit the Scribble application.
        /// </summary>
        public static RoutedUICommand Exit
        {
            get
            {
                lock (syncRoot)
                {
                    // The null check runs inside the lock, so two threads reading the property at
                    // once cannot both create a command.
                    if (null == exit)
                    {
                        exit = new RoutedUICommand(
                            Resources.ExitText,
                            Resources.ExitName,
                            typeof(ScribbleCommands)
                            );

                        // Add shortcut key
                        exit.InputGestures.Add(
                            new KeyGesture(
                                Key.Q,
                                ModifierKeys.Control)
                            );
                    }
                }
                return exit;
            }
        }

        #endregion

        #region Private Data

        /// <summary>
        /// The object is used only as a lock token for the lazy creation above.
        /// </summary>
        private static object syncRoot = new Object();
        private static RoutedUICommand exit = null;

        #endregion
    }
}
