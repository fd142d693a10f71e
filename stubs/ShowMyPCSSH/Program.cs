// Stand-in for the remote-control tool (ShowMyPCSSH.exe) that Help > Remote Control starts from
// the program's folder. That tool is another program, not part of this project and not to be had
// here; this one only opens a window that says what it is.
using System;
using System.Windows.Forms;

namespace ShowMyPCSSH
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form form = new Form { Text = "ShowMyPCSSH (stand-in)", Width = 420, Height = 120 };
            form.Controls.Add(new Label { Text = "Stand-in for the remote-control tool: no remote control is made here.", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            Application.Run(form);
        }
    }
}
