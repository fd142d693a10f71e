/*
 * Shows the Note text as printed pages in a preview control. If SysParam.HasNotSign is set,
 * SysParam.Sign is printed on the bottom whole row of the page where the text ends. On load, the
 * note is written to a text file, its lines are counted, and the file is reopened into a reader
 * that stays open. The PrintPage handler draws each page from that shared reader, and the reader
 * is closed when the form closes. PrintFont must be set before the preview renders.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;

namespace LorvaTia
{
    public class PreviewSign : LorvaTia.CommForm
    {
        private string note;
        private Font printFont;
        private PrintDocument MyPrintDocument;
        private PrintPreviewControl myPrintPreview;

        public string Note
        {
            get { return note; }
            set { note = value; }
        }

        public Font PrintFont
        {
            get { return printFont; }
            set { printFont = value; }
        }

        /// <summary>
        /// Shared with PrintPage. Each page continues from where the previous page stopped reading.
        /// </summary>
        private StreamReader streamReader = null;
        private int iRowCount = 0;
        private System.ComponentModel.IContainer components = null;

        public PreviewSign()
        {
            InitializeComponent();
        }

        private void MyPrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            float fltLinesPerPage = 0;
            float yPos = 0;
            int iCounter = 0;

            float leftMargin = e.MarginBounds.Left;
            float topMargin = e.MarginBounds.Top;
            String sLine = null;

            // The margin height is divided by the font's line height, so the result can be
            // fractional. For example, 900 / 22.5 gives 40 lines.
            fltLinesPerPage = e.MarginBounds.Height / printFont.GetHeight(e.Graphics);

            // The counter is tested first, so a full page stops without taking another line from
            // the reader.
            while ((iCounter < fltLinesPerPage) && ((sLine = streamReader.ReadLine()) != null))
            {
                yPos = topMargin + (iCounter * printFont.GetHeight(e.Graphics));
                e.Graphics.DrawString(sLine, printFont, Brushes.Black, leftMargin, yPos, new StringFormat());
                iCounter++;
            }
            if (SysParam.HasNotSign && iCounter < fltLinesPerPage)
            {
                int sCounter=iCounter;
                // Takes the integer part whatever the culture's decimal separator is. Both "40.5"
                // and "40,5" become "40".
                string sWholeRows = fltLinesPerPage.ToString().Split('.')[0];

                int iWholeRows = Convert.ToInt32(sWholeRows.Split(',')[0]);
                // Text that fills every whole row leaves no row for the signature: it goes on a
                // page of its own.
                if (iWholeRows <= sCounter)
                {
                    e.HasMorePages = true;
                    return;
                }

                // Blank rows pad the page so the signature lands on the last whole row. With 40
                // rows and 25 lines, i runs from 1 to 15, and the last pass draws at iCounter 39.
                for (int i = 1; i <= iWholeRows - sCounter; i++)
                {
                    if (i==(iWholeRows - sCounter))
                    {
                        yPos = topMargin + (iCounter * printFont.GetHeight(e.Graphics));
                        e.Graphics.DrawString(SysParam.Sign, printFont, Brushes.Black, leftMargin, yPos, new StringFormat());
                    }
                    else
                    {
                        yPos = topMargin + (iCounter * printFont.GetHeight(e.Graphics));
                        e.Graphics.DrawString("", printFont, Brushes.Black, leftMargin, yPos, new StringFormat());
                    }
                    

                    iCounter++;
                }
            }

            // sLine is null only when the reader reached the end of the file. Otherwise another
            // page is requested.
            if (sLine != null)
                e.HasMorePages = true;
            else
                e.HasMorePages = false;
        }

        private void PreviewSign_Load(object sender, EventArgs e)
        {
            myPrintPreview.Zoom = 1;
            string tempFileName = SysFun.getAppCurr() + "\\Preview.txt";
            StreamWriter streamWriter = new StreamWriter(tempFileName, false);
            // Splitting on carriage returns and then removing line feeds gives one written line
            // per CR or CRLF break. Text broken only by LF, such as "a\nb", is joined into "ab".
            string[] temp = Note.Split('\r');
            for (int i = 0; i < temp.Length; i++)
            {
                streamWriter.WriteLine(temp[i].Replace("\r", "").Replace("\n", ""));
            }
            streamWriter.Close();
            streamWriter.Dispose();
            streamWriter = null;

            Stream stream = new FileStream(tempFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);

            streamReader = new StreamReader(stream);
            string sData = "";
            // This count uses up the reader, so the file is reopened below to print from the first
            // line.
            while ((sData = streamReader.ReadLine()) != null)
            {
                iRowCount++;
            }
            stream.Close();
            stream.Dispose();
            streamReader.Close();
            streamReader.Dispose();


            stream = new FileStream(tempFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);

            // Kept open for PrintPage and closed in PreviewSign_FormClosed.
            streamReader = new StreamReader(stream);
        }

        private void PreviewSign_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (streamReader != null)
            {
                streamReader.Close();
                streamReader.Dispose();
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.MyPrintDocument = new PrintDocument();
            this.myPrintPreview = new PrintPreviewControl();
            this.SuspendLayout();
            // 
            // MyPrintDocument
            // 
            this.MyPrintDocument.PrintPage += new PrintPageEventHandler(this.MyPrintDocument_PrintPage);
            // 
            // myPrintPreview
            // 
            this.myPrintPreview.Dock = DockStyle.Fill;
            this.myPrintPreview.Document = this.MyPrintDocument;
            this.myPrintPreview.Location = new Point(0, 0);
            this.myPrintPreview.Name = "myPrintPreview";
            this.myPrintPreview.Size = new Size(740, 594);
            this.myPrintPreview.TabIndex = 0;
            // 
            // PreviewSign
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(740, 594);
            this.Controls.Add(this.myPrintPreview);
            this.Name = "PreviewSign";
            this.Text = "Preview Signature";
            this.Load += new EventHandler(this.PreviewSign_Load);
            this.FormClosed += new FormClosedEventHandler(this.PreviewSign_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
