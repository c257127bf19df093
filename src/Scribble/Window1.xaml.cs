/*
 * Main window where strokes drawn on an ink canvas are kept in files through the stroke
 * collection's save and load format. Menu handlers for New, Open, Save, Save As and Exit call
 * private helpers that share two fields: the current file name and a dirty flag. A collected
 * stroke sets the flag; a successful save, a failed load or a clear resets it. New and Open first
 * go through ClearCanvas, which may ask to save. Save writes straight to the stored name, or goes
 * through Save As when there is none.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using Microsoft.Win32;
using System.Windows.Input;

namespace Scribble
{
    /// <summary>
    /// The Scribble main window
    /// </summary>
    public partial class Window1 : Window
    {
        #region Constructors

        /// <summary>
        /// Public constructor
        /// </summary>
        public Window1()
        {
            InitializeComponent();
        }

        #endregion

        #region Command Execution

        /// <summary>
        /// can execute handler
        /// </summary>
        private void CanAlwaysExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Any command that uses this handler is reported as executable at all times.
            e.CanExecute = true;
        }

        /// <summary>
        /// OnFileNew command handler
        /// </summary>
        public void OnFileNew(object sender, RoutedEventArgs e)
        {
			ClearCanvas();
        }

        /// <summary>
        /// OnStrokeCollected event handler
        /// </summary>
        public void OnStrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
			// A newly drawn stroke makes a later New or Open ask before discarding the drawing.
			_dirty = true;
        }

        /// <summary>
        /// OnFileOpen command handler
        /// </summary>
        public void OnFileOpen(object sender, RoutedEventArgs e)
        {
            // ClearCanvas returns false when the prompt is cancelled or the save fails, so no
            // dialog opens and the current ink stays.
            if (ClearCanvas())
            {
                OpenFileDialog openFile = new OpenFileDialog();

                openFile.DefaultExt = ".isf";
                openFile.AddExtension = true;
                openFile.Title = "Load Ink";
                openFile.CheckFileExists = true;
                openFile.Filter = "Ink Files (*.isf)|*.isf|All Files (*.*)|*.*";

                // ShowDialog returns a nullable bool, so both false and null count as cancel, and
                // the canvas stays empty after the earlier clear.
                if (openFile.ShowDialog(this) == true)
                {
                    // Get the filename from the dialog box.
                    _filename = openFile.FileName;
                    // Load the ink from the file
                    LoadInk();
                }
            }
        }

        /// <summary>
        /// OnFileSave command handler
        /// </summary>
        public void OnFileSave(object sender, RoutedEventArgs e)
        {
            Save();
        }

        /// <summary>
        /// OnFileSaveAs command handler
        /// </summary>
        public void OnFileSaveAs(object sender, RoutedEventArgs e)
        {
            SaveAs();
        }
        
        /// <summary>
        /// OnFileExit command handler
        /// </summary>
        public void OnFileExit(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

        #region Private Implementation
        /// <summary>
        /// Empty until a file is opened or chosen in Save As, and Save uses that emptiness to
        /// decide whether to show the dialog.
        /// </summary>
        private string _filename = string.Empty;
        private bool _dirty = false;
        private void NotImplemented()
        {
            MessageBox.Show(this, "Not Implemented");
        }

        private bool Save()
        {
            // For example, the first Save after New asks for a name, and later saves write
            // straight to that path.
            if (string.IsNullOrEmpty(_filename))
            {
                return SaveAs();
            }
            else
            {
                return SaveInk();
            }
        }

        private bool SaveAs()
        {
            SaveFileDialog saveFile = new SaveFileDialog();

            saveFile.DefaultExt = ".isf";
            saveFile.AddExtension = true;
            saveFile.Title = "Save Ink";
            // An existing file needs confirmation before it is replaced, while a new file is
            // created without a question.
            saveFile.OverwritePrompt = true;
            saveFile.ValidateNames = true;
            saveFile.CheckPathExists = true;
            saveFile.CreatePrompt = false;
            saveFile.Filter = "Ink Files (*.isf)|*.isf|All Files (*.*)|*.*";

            if (saveFile.ShowDialog(this) == true)
            {
                // The name is stored before writing, so later saves target this path.
                _filename = saveFile.FileName;
                return SaveInk();
            }
            return false;
        }

        private bool SaveInk()
        {
            try
            {
                // FileMode.Create truncates an existing file, so the whole stroke collection
                // replaces its previous contents.
                using (FileStream stream = new FileStream(_filename, FileMode.Create))
                {
                    inkCanvas.Strokes.Save(stream);
                    stream.Close();
                }
            }
            catch (Exception exception)
            {
                // Trace.Fail reports the error to trace listeners, and the false result stops
                // ClearCanvas from clearing.
                Trace.Fail(exception.Message, exception.StackTrace);
                return false;
            }

            // The saved drawing no longer needs asking about before New or Open.
            _dirty = false;
            return true;
        }

        private bool LoadInk()
        {
            try
            {
                using (FileStream stream = new FileStream(_filename, FileMode.Open))
                {
                    // The loaded collection replaces the canvas strokes instead of merging with
                    // them.
                    inkCanvas.Strokes = new StrokeCollection(stream);
                    stream.Close();
                }
            }
            catch (Exception exception)
            {
                // On a read or parse failure the canvas is emptied and marked clean, so no partial
                // drawing is left.
                inkCanvas.Strokes.Clear();
                _dirty = false;
                Trace.Fail(exception.Message, exception.StackTrace);
                return false;
            }

            return true;
        }

        private bool ClearCanvas()
        {
            bool success = true;

            // A clean canvas is cleared without a prompt.
            if (_dirty)
            {
                var result = MessageBox.Show(
                        "Do you want to save changes?",
                        "Modifications Detected",
                        MessageBoxButton.YesNoCancel
                    );
                // Save runs only for Yes, because of short-circuiting. Yes fails when saving fails
                // or its Save As dialog is cancelled, and No discards the strokes unsaved.
                if ((result == MessageBoxResult.Cancel) ||
                    ((result == MessageBoxResult.Yes) && (Save() == false)))
                {
                    success = false;
                }
            }

            if (success)
            {
                inkCanvas.Strokes.Clear();
                _dirty = false;
                return true;
            }

            return false;
        }
        #endregion
    }
}
