/*
 * Builds an OpenFileDialog from a Frame's work area, title, filter and default extension, with no
 * file name preselected, and keeps it in ImportFileDialog for callers to show; Dispose releases
 * whatever dialog that property holds.
 */
using System;
using System.Windows.Forms;

namespace XRGUI
{
    /// <summary>
    /// creates simple open file form
    /// </summary>
    class SelectForm : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call so that later calls skip disposing the dialog again.
        /// </summary>
        bool disposed;
        public OpenFileDialog ImportFileDialog
        {
            get;
            set;
        }

        /// <summary>
        /// constructor for building the openfiledialog from the given definition
        /// </summary>
        public SelectForm(Frame aDefinition)
        {
            ImportFileDialog = new OpenFileDialog();
            ImportFileDialog.InitialDirectory = aDefinition.WorkArea;
            ImportFileDialog.FileName = String.Empty;
            ImportFileDialog.Title = aDefinition.Title;
            ImportFileDialog.Filter = aDefinition.Filter;
            ImportFileDialog.DefaultExt = aDefinition.FileExtention; 
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the public Dispose calls this, always passing true, since the class has no
        /// finalizer.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    ImportFileDialog.Dispose();
                }
            }
            disposed = true;
        }
        #endregion
    }
}
