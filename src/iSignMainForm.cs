/*
 * An empty form shell that only creates a components container, sets font-based autoscaling and a
 * title, and disposes the container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorvaTia
{
	public class iSignMainForm : Form
	{
		public iSignMainForm()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			base.AutoScaleMode = AutoScaleMode.Font;
			this.Text = "iSignMainForm";
		}

		private IContainer components = null;
	}
}
