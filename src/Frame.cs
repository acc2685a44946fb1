using System.Windows.Forms;

namespace XRGUI
{
    /// <summary>
    /// basic info to be sent into the importFile form
    /// </summary>
    class Frame
    {
        /// <summary>
        /// basic info to create import frame
        /// </summary>
        public Frame(string title, string filter, string fileExtention, string workArea)
        {
            Title = title;
            // Values are stored as given. OpenFileDialog.Filter throws unless the text uses
            // "label|pattern" pairs.
            Filter = filter;
            FileExtention = fileExtention;
            WorkArea = workArea;
        }

        public string Title { get; set; }
        public string Filter { get; set; }
        public string FileExtention { get; set; }

        public string WorkArea { get; set; }
    }
}
