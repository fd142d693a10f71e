/*
 * Shows a note text box and a drop-down printer list, with getters and setters so a caller can
 * fill the list, preselect a printer and read back the note and choice. Labels are localized right
 * after layout, and the list must be filled through MyCombox before Set_Printer or SetIndex can
 * pick an entry.
 */
using System.Windows.Forms;
using System.Resources;

namespace LorvaTia
{
    public partial class PrinterCopiesControl : UserControl
    {
        public PrinterCopiesControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the labels exist; it replaces their designer text.
            Read_Resource();//读取资源
        }
        private void Read_Resource()
        {
            NotelLabel.Text = mylanguage.GetString("Note");
            PrinterLabel.Text = mylanguage.GetString("Printer");
        }
        public ComboBox MyCombox
        {
            set
            {
                // Clearing first makes each assignment replace the list rather than append to it;
                // the source combo box is only read.
                PrinterCombox.Items.Clear();
                for (int i = 0; i < value.Items.Count; i++)
                {
                    PrinterCombox.Items.Add(value.Items[i]);
                }
            }
        }
        public void Set_Note(string sNote)
        {
            NoteText.Text = sNote;
        }
        public void Set_Printer(string sPrinter)
        {
            PrinterCombox.Text = sPrinter;
        }
        public string Get_Printer()
        {
            return PrinterCombox.Text;
        }
        public void Set_NoteFocus()
        {
            NoteText.Focus();
        }
        public void Set_PrinterComboxFocus()
        {
            PrinterCombox.Focus();
        }
        public string Note
        {
            get
            {
                return NoteText.Text;
            }
        }
        public int GetIndex
        {
            get
            {
                // Returns -1 when nothing is selected.
                return PrinterCombox.SelectedIndex;
            }
        }
        public int SetIndex
        {
            set
            {
                PrinterCombox.SelectedIndex = value;
            }
        }
    }
}
