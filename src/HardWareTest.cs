/*
 * Lists each key of SysParam.SignatureDic as a port row in a read-only grid, and on Test probes
 * every listed port and writes a localized OK or Failure into its row. Load builds a three-column
 * DataTable, binds it, then fills it. Test reads that same table back through the grid's
 * DataSource, so it depends on Load having run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
namespace LorvaTia
{
    public class HardWareTest : CommForm
    {
        private IContainer components = null;
        private DataGridView MyDataGridView;
        private Button TestButton;
        private Button ExitButton;
        private DataGridViewTextBoxColumn Index;
        private DataGridViewTextBoxColumn Port;
        private DataGridViewTextBoxColumn Status;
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
            this.MyDataGridView = new DataGridView();
            this.TestButton = new Button();
            this.ExitButton = new Button();
            this.Index = new DataGridViewTextBoxColumn();
            this.Port = new DataGridViewTextBoxColumn();
            this.Status = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.MyDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // MyDataGridView
            // 
            this.MyDataGridView.AllowUserToAddRows = false;
            this.MyDataGridView.AllowUserToDeleteRows = false;
            this.MyDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MyDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Index,
            this.Port,
            this.Status});
            this.MyDataGridView.Location = new Point(13, 13);
            this.MyDataGridView.Name = "MyDataGridView";
            this.MyDataGridView.ReadOnly = true;
            this.MyDataGridView.RowTemplate.Height = 23;
            this.MyDataGridView.Size = new Size(333, 233);
            this.MyDataGridView.TabIndex = 0;
            // 
            // TestButton
            // 
            this.TestButton.Location = new Point(42, 267);
            this.TestButton.Name = "TestButton";
            this.TestButton.Size = new Size(79, 31);
            this.TestButton.TabIndex = 1;
            this.TestButton.Text = "Test";
            this.TestButton.UseVisualStyleBackColor = true;
            this.TestButton.Click += new EventHandler(this.TestButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Location = new Point(238, 267);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new Size(79, 31);
            this.ExitButton.TabIndex = 2;
            this.ExitButton.Text = "Exit";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
            // 
            // Index
            // 
            this.Index.DataPropertyName = "Index";
            this.Index.HeaderText = "Index";
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            this.Index.Width = 80;
            // 
            // Port
            // 
            this.Port.DataPropertyName = "Port";
            this.Port.HeaderText = "Port";
            this.Port.Name = "Port";
            this.Port.ReadOnly = true;
            this.Port.Width = 130;
            // 
            // Status
            // 
            this.Status.DataPropertyName = "Status";
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Width = 80;
            // 
            // HardWareTest
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(358, 310);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.TestButton);
            this.Controls.Add(this.MyDataGridView);
            this.MaximizeBox = false;
            this.Name = "HardWareTest";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "HardWareTest";
            this.Load += new EventHandler(this.HardWareTest_Load);
            ((ISupportInitialize)(this.MyDataGridView)).EndInit();
            this.ResumeLayout(false);
        }
        public HardWareTest()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized strings replace the designer's
            // literal captions and headers.
            Read_Resource();
        }
        private void Read_Resource()
        {
            this.Text = mylanguage.GetString("HardwareTest");
            Index.HeaderText = mylanguage.GetString("Index");
            Port.HeaderText = mylanguage.GetString("Port");
            Status.HeaderText = mylanguage.GetString("Status");
            TestButton.Text = mylanguage.GetString("Test");
            ExitButton.Text = mylanguage.GetString("Exit");
        }
        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void HardWareTest_Load(object sender, EventArgs e)
        {
            DataTable dt = Fetch_DataTable();
            // Rows added after binding still show up, because the grid tracks changes to the bound
            // DataTable.
            MyDataGridView.DataSource = dt;
            int i = 0;
            DataRow row;
            foreach (string key in SysParam.SignatureDic.Keys)
            {
                // Index is 1-based and follows the dictionary's enumeration order, so three keys
                // give rows 1, 2 and 3.
                i++;
                row = dt.NewRow();
                row["Index"] = i;
                row["Port"] = key;
                row["Status"] = "";
                dt.Rows.Add(row);
            }
        }
        /// <summary>
        /// Column names match the grid columns' DataPropertyName values, so binding fills the
        /// designer columns.
        /// </summary>
        private DataTable Fetch_DataTable()
        {
            DataTable dt = new DataTable();
            DataColumn col = new DataColumn();
            col.ColumnName = "Index";
            col.DataType = typeof(int);
            dt.Columns.Add(col);
            col = new DataColumn();
            col.ColumnName = "Port";
            col.DataType = typeof(string);
            dt.Columns.Add(col);
            col = new DataColumn();
            col.ColumnName = "Status";
            col.DataType = typeof(string);
            dt.Columns.Add(col);
            return dt;
        }
        private void TestButton_Click(object sender, EventArgs e)
        {
            FmuPrinter fu;
            object msg;
            string value;
            // The cast assumes DataSource is the DataTable set during Load.
            foreach (DataRow dr in ((DataTable)MyDataGridView.DataSource).Rows)
            {
                fu = new FmuPrinter();
                msg = null;
                value = fu.ReceiveFlag(dr["Port"].ToString(), "F", ref msg, true);
                // A port is OK only when the returned text is blank after trimming and msg was
                // filled in; any other outcome is Failure.
                if (value.Trim().Length == 0 && msg != null)
                {
                    dr["Status"] = mylanguage.GetString("OK");
                }
                else
                {
                    dr["Status"] = mylanguage.GetString("Failure");
                }
            }
        }
    }
}
